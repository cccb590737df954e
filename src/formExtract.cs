/*
 * Unpacks the running assembly's manifest resources into a Mibetix_Setup folder under the temp
 * path, then launches ASetup.exe from that folder with install arguments. The form exists only to
 * host this work. Main runs the form, its Load handler calls Extract and reads the command line,
 * and it starts the setup only when every resource was written. The handler then closes the form
 * and exits, which ends the message loop, so nothing waits for the setup process.
 */
using System;
using System.IO;
using System.Diagnostics;

public class formExtract : System.Windows.Forms.Form
        {

    public formExtract()
        {
            InitializeComponent();
        }
    private System.ComponentModel.IContainer components;
    private void formExtract_Load(object sender, EventArgs e)
        {            
            // The form is hidden before any work starts, so it is never seen during extraction.
            this.Opacity = 0;
            this.Visible= false;
            string autoSwitch = "";           
            // Extract writes top-level resources straight into this folder, so the folder must
            // exist first.
            if (!System.IO.Directory.Exists(System.IO.Path.GetTempPath() + "\\Mibetix_Setup"))
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.GetTempPath() + "\\Mibetix_Setup");

            }           
            bool extracted = Extract(System.IO.Path.GetTempPath() + "\\Mibetix_Setup");
            string[] args;
            try
            {
                args = Environment.GetCommandLineArgs();
                // args[0] is the program path. With no arguments args[1] throws, the catch swallows
                // it, and autoSwitch stays empty. Only an exact, case-sensitive "/Auto" in first place
                // is passed on.
                if (args[1] == "/Auto")
                    autoSwitch = " /Auto";          

            }
            catch
            { 
            }
         
            Process setup = new Process();
            setup.StartInfo.FileName = System.IO.Path.GetTempPath() + "\\Mibetix_Setup\\ASetup.exe";
            // The arguments are " /Install /AUninstall" when there is no switch, or " /Install
            // /AUninstall /Auto" when the helper itself got /Auto.
            setup.StartInfo.Arguments = " /Install /AUninstall" + autoSwitch;
            // Start does not wait, so this helper exits while ASetup.exe keeps running. When a file
            // could not be written, the setup is not started on missing or stale files.
            if (extracted)
                setup.Start();
            this.Close();
            System.Windows.Forms.Application.Exit();
        }
    /// <summary>
    /// Writes each resource to targetFolder under its resource name, replacing any existing file.
    /// It returns false if any resource failed. A failure does not stop the loop, so later
    /// resources are still written.
    /// </summary>
    private bool Extract(string targetFolder)
    {
        bool extracted = true;
        try
        {
            string[] names = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames();
            foreach (string name in names)   //Gives the list of resource names in the assembly
            {
                System.IO.Stream resourceStream = null;
                System.IO.FileStream outputStream = null;
                try
                {
                    resourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
                    System.IO.BinaryReader reader = new System.IO.BinaryReader(resourceStream);
                    string relativePath = name;

                    if (name.Contains(" ++++IxroviaMibetix++++ "))
                    {
                        // Resource names use " ++++IxroviaMibetix++++ " as a folder separator,
                        // so "a ++++IxroviaMibetix++++ b.dll" becomes "a\b.dll" and its folder
                        // "a" is created first.
                        relativePath = name.Replace(" ++++IxroviaMibetix++++ ", "\\");

                        // The part of the path up to the last backslash is the folder. For nested
                        // names such as "a\b\c.dll", CreateDirectory builds "a" and "a\b" in one
                        // call.
                        if (!System.IO.Directory.Exists(targetFolder + "\\" + relativePath.Substring(0, relativePath.LastIndexOf("\\"))))
                        {
                            System.IO.Directory.CreateDirectory(targetFolder + "\\" + relativePath.Substring(0, relativePath.LastIndexOf("\\")));
                        }
                    }
                    if (System.IO.File.Exists(targetFolder + "\\" + relativePath))
                    {
                        System.IO.File.Delete(targetFolder + "\\" + relativePath);
                    }
                    outputStream = new System.IO.FileStream(targetFolder + "\\" + relativePath, System.IO.FileMode.Create);
                    System.IO.BinaryWriter writer = new System.IO.BinaryWriter(outputStream);
                    // The buffer is sized to the whole resource, so the largest resource sets the
                    // peak memory use.
                    byte[] buffer = new byte[resourceStream.Length];
                    resourceStream.Read(buffer, 0, buffer.Length);
                    writer.Write(buffer);
                    reader.Close();
                    writer.Close();
                    outputStream.Close();
                }
                catch
                {
                    // Only this resource is marked as failed. Its streams are closed so the loop
                    // can go on with the next name.
                    extracted = false;
                    if (resourceStream != null)
                        resourceStream.Close();
                    if (outputStream != null)
                        outputStream.Close();
                }
            }
        }
        catch
        {
            // Reached when listing the resource names itself fails, in which case nothing is
            // extracted.
            extracted = false;
        }
        return extracted;
    }
    /// <summary>
    /// Releases the designer container, if one was created, before the base form is disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        this.SuspendLayout();
        // 
        // formExtract
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(116, 8);
        this.ControlBox = false;
        this.Name = "formExtract";
        this.Opacity = 0D;
        this.ShowIcon = false;
        this.Text = "formExtract";
        this.Load += new System.EventHandler(this.formExtract_Load);
        this.ResumeLayout(false);
    }

    private static class Program
                    	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
                        {
			// Run blocks until Application.Exit in the Load handler ends the loop, so the process
			// lives only as long as extraction and launch take.
			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
			System.Windows.Forms.Application.Run(new formExtract());
		}
	}
}
