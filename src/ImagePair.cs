/*
 * Holds two bitmaps, a primary and a secondary, behind get and set methods. Both start as null,
 * and the class keeps whatever reference it is given without copying or disposing it.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Principal;
using System.Management;
using System.Drawing.Imaging;
using System.Drawing;
using System.Net.NetworkInformation;

public sealed class ImagePair
{
    private Bitmap large = null;
    private Bitmap small = null;
    public ImagePair()
    {

    }
    
    public Bitmap GetPrimary()
    {
        return large;
    }
    
    public void SetPrimary(Bitmap value)
    {
        large = value;
    }
    
    public Bitmap GetSecondary()
    {
        return small;
    }
    
    public void SetSecondary(Bitmap value)
    {
        small = value;
    }
}
