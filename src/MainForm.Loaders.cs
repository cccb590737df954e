/// <summary>
/// The main window's thread bodies that load the second and third tab.
/// </summary>
public sealed partial class MainForm
{
  void LoadVideoPanelData()
  {
    VideoPanelInstance.LoadData();
  }

  void LoadImagePanelData()
  {
    ImagePanelInstance.LoadData();
  }
}
