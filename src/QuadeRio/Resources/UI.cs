namespace MboxViewer.Resources
{
    /// <summary>The viewer's interface texts.</summary>
    internal static class UI
    {
        internal static string wxPromptReadyToExit => "Do you want to exit?";
        internal static string btnRun => "Run";
    }
}

namespace MBoxArchiver.Resources
{
    /// <summary>Where the archiver program is found, relative to the working folder.</summary>
    internal static class UI
    {
        internal static string SyveTraMBOXArchiver => "MBoxArchiver.exe";
    }
}
