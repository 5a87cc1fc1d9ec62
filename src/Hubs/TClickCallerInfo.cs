/*
 * A chart number and a date string, sent from a caller to the target screen through the event hub.
 */
namespace lanviNix.Hubs;
public class TClickCallerInfo
{
    private string _Chart;
    private string _Ymd;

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

    public string Ymd
    {
        get
        {
            return _Ymd;
        }

        set
        {
            _Ymd = value;
        }
    }
}
