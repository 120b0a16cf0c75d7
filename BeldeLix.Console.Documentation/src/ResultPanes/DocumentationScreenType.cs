/*
 * Defines the two screen kinds: documentation and publications.
 */
using System;

namespace BeldeLix.Console.Documentation.ResultPanes
{
    public enum DocumentationScreenType
    {
        DOCUMENTATION,
        PUBLICATIONS
    }
}
