using System;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Records a failed operation: one tab-separated line per report in the program's log file
/// (StartupPath\&lt;program&gt;.log).
/// </summary>
public sealed class ErrorReporter : IDisposable {
    private StreamWriter writer;

    /// <summary>
    /// Appends time, program, severity, category, the affected path, the detail and the flag.
    /// </summary>
    public void Report(string appName, bool flag, CommandBuilder.Severity severity, CommandBuilder.Category category, string path, string detail) {
        try {
            if (writer == null) {
                writer = new StreamWriter(Path.Combine(Application.StartupPath, appName + ".log"), true);
            }
            writer.WriteLine(string.Join("\t", DateTime.Now.ToString("s"), appName, severity.ToString(), category.ToString(), path, detail, flag.ToString()));
        } catch {
        }
    }

    public void Dispose() {
        if (writer != null) {
            writer.Dispose();
            writer = null;
        }
    }
}
