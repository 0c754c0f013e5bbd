/*
 * Three transition kinds numbered 1 to 3; no member carries a Description.
 */
using System;

namespace SyleNo.PlotMap.Common.Enum
{
    public enum TypeChangeState
    {
        SelfToSelf = 1,

        LineToOther = 2,

        OtherToLine = 3
    }
}
