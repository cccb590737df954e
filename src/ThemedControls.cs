using System.Windows.Forms;

// The suite's own input controls. The overlay helpers (BannerHelper, LoadingOverlay)
// only compare control types with them, to disable and re-enable the inputs under the overlay.
public class ThemedButton : Button
{
}

public class ThemedCheckBox : CheckBox
{
}

public class ThemedTextBox : TextBox
{
}

public class StyledTextBox : TextBox
{
}
