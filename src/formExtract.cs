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
            // The form is never meant to show, only to run this load step.
            this.Opacity = 0;
            this.Visible= false;
            string _Auto = "";           
            if (!System.IO.Directory.Exists(System.IO.Path.GetTempPath() + "\\Mibetix_Setup"))
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.GetTempPath() + "\\Mibetix_Setup");

            }           
            bool extracted = Extract(System.IO.Path.GetTempPath() + "\\Mibetix_Setup");
            string[] Arg;
            try
            {
                Arg = Environment.GetCommandLineArgs();
                // Arg[0] is the program path. With no arguments Arg[1] throws, the catch swallows
                // it, and _Auto stays empty. Only an exact, case-sensitive "/Auto" in first place
                // is passed on.
                if (Arg[1] == "/Auto")
                    _Auto = " /Auto";          

            }
            catch
            { 
            }
         
            Process _EXTRAERCAB = new Process();
            _EXTRAERCAB.StartInfo.FileName = System.IO.Path.GetTempPath() + "\\Mibetix_Setup\\ASetup.exe";
            _EXTRAERCAB.StartInfo.Arguments = " /Install /AUninstall" + _Auto;
            // Start does not wait, so this helper exits while ASetup.exe keeps running. When a file
            // could not be written, the setup is not started on missing or stale files.
            if (extracted)
                _EXTRAERCAB.Start();
            this.Close();
            System.Windows.Forms.Application.Exit();
        }
    private bool Extract(string _RutaCarpeta)
    {
        bool extracted = true;
        try
        {
            string[] names = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames();
            foreach (string name in names)   //Gives the list of resource names in the assembly
            {
                // A failure on one resource skips only that file; extraction carries on with the
                // rest.
                System.IO.Stream fs = null;
                System.IO.FileStream fsCrear = null;
                try
                {
                    fs = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
                    System.IO.BinaryReader br = new System.IO.BinaryReader(fs);
                    string ruta = name;

                    if (name.Contains(" ++++IxroviaMibetix++++ "))
                    {
                        // Resource names use " ++++IxroviaMibetix++++ " as a folder separator,
                        // so "a ++++IxroviaMibetix++++ b.dll" becomes "a\b.dll" and its folder
                        // "a" is created first.
                        ruta = name.Replace(" ++++IxroviaMibetix++++ ", "\\");

                        if (!System.IO.Directory.Exists(_RutaCarpeta + "\\" + ruta.Substring(0, ruta.LastIndexOf("\\"))))
                        {
                            System.IO.Directory.CreateDirectory(_RutaCarpeta + "\\" + ruta.Substring(0, ruta.LastIndexOf("\\")));
                        }
                    }
                    // Any copy left from an earlier run is replaced.
                    if (System.IO.File.Exists(_RutaCarpeta + "\\" + ruta))
                    {
                        System.IO.File.Delete(_RutaCarpeta + "\\" + ruta);
                    }
                    fsCrear = new System.IO.FileStream(_RutaCarpeta + "\\" + ruta, System.IO.FileMode.Create);
                    System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fsCrear);
                    // The whole resource is copied through one buffer the size of the stream.
                    byte[] ar = new byte[fs.Length];
                    fs.Read(ar, 0, ar.Length);
                    bw.Write(ar);
                    br.Close();
                    bw.Close();
                    fsCrear.Close();
                }
                catch
                {
                    extracted = false;
                    if (fs != null)
                        fs.Close();
                    if (fsCrear != null)
                        fsCrear.Close();
                }
            }
        }
        catch
        {
            extracted = false;
        }
        return extracted;
    }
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
			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
			System.Windows.Forms.Application.Run(new formExtract());
		}
	}
}
