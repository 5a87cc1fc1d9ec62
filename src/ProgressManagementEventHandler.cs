

/*
 * An event delegate that takes a sender and ProgressManagementEventArgs, in the standard .NET
 * event-handler shape.
 */
namespace lanviNix
{
	public delegate void ProgressManagementEventHandler(object sender, ProgressManagementEventArgs e);
}
