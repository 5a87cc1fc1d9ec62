/*
 * A chart number and a parent form handle, sent back to callers. Receivers use the handle to act
 * only on messages meant for their own form.
 */
using System;

namespace lanviNix.Hubs;
public class TClickToCallerData
{
    private IntPtr _ParentFormHandle;
    private string _Chart;
    public IntPtr ParentFormHandle
    {
        get
        {
            return _ParentFormHandle;
        }

        set
        {
            _ParentFormHandle = value;
        }
    }

    public string Chart
    {
        get
        {
            return _Chart;
        }

        set
        {
            _Chart = value;
        }
    }
}
