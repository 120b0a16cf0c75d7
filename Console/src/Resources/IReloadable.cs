/*
 * Contract for objects that report changes and reload, each returning bool.
 */
using System;

namespace BeldeLix.Console.Resources
{
    public interface IReloadable
    {
        bool Reload();
        bool HasChanged();

    }
}
