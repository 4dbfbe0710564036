// Stand-in for the Windows Script Host's WshShell COM object (IWshRuntimeLibrary), which has no
// COM server here. CreateShortcut gives an IWshShortcut whose Save writes the shortcut as plain
// "Name=value" lines at its path, so a run can read back what was saved.
using System.IO;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        public WshShortcut(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }
        public string Arguments { get; set; }
        public string TargetPath { get; set; }
        public string WorkingDirectory { get; set; }
        public int WindowStyle { get; set; }

        // The interface's placeholders for the vtable slots of members it leaves out.
        void IWshShortcut._VtblGap1_7() { }
        void IWshShortcut._VtblGap2_1() { }

        public void Save()
        {
            File.WriteAllLines(FullName, new[]
            {
                "TargetPath=" + TargetPath,
                "Arguments=" + Arguments,
                "WorkingDirectory=" + WorkingDirectory,
                "WindowStyle=" + WindowStyle,
            });
        }
    }
}
