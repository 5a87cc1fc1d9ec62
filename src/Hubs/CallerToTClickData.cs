/*
 * A caller info payload that the event hub routes by this exact type.
 */
namespace lanviNix.Hubs;
public class CallerToTClickData : TClickCallerInfo
{
}
