/*
 * Two-value enum telling the BusObj screen from the publications screen.
 */
using System;

namespace BeldeLix.Console.BusObj.ResultPanes
{
    public enum BusObjScreenType
  {
    BUSOBJ,
    PUBLICATIONS,
  }
}
