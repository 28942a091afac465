/*
 * Enumerates the accepted value kinds: floating point, whole numbers and time spans.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace Gets.Api.UIDevelopment.Views
{
    public enum NumberType
    {
        Float,
        Integer,
        TimeSpan
    }
}
