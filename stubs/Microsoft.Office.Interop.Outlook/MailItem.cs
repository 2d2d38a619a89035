// Stand-in for Outlook's interop assembly, which no package registry serves: only the part of
// Microsoft.Office.Interop.Outlook that the add-in calls, the mail being written and its HTML body.
namespace Microsoft.Office.Interop.Outlook
{
    public interface MailItem
    {
        string HTMLBody { get; set; }
    }
}
