/*
 * Callback taking an interactive message and the control involved, returning a Boolean.
 */
using MapCore;
using System;

namespace SyleNo.PlotMap.MapModel.Block
{
   public delegate Boolean AfterBtnMessageHandle(InteractiveMessage message,CControl cControl);
}
