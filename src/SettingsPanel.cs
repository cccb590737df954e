/*
 * Shows two option check boxes and a numeric limit. It loads their values from the sectionName
 * section of AppConfig.IniStore when built and writes changes back when SaveSettings is called.
 * The constructor order matters: controls must exist before texts are set, texts must be set
 * before ArrangeControls measures them, and sectionName must be set before LoadSettings reads it.
 * ArrangeControls runs again on Load and on every Resize, because the anchored title width drives
 * the wrapped heights. Both key handlers keep the limit text a positive number of at most four
 * digits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class SettingsPanel : UserControl {
	/// <summary>
	/// Section of AppConfig.IniStore under which LoadSettings and SaveSettings read and write all
	/// three values. It is set in the constructor.
	/// </summary>
	private string sectionName;
	private IContainer components;
	private CheckBox firstOptionCheckBox;
	private CheckBox secondOptionCheckBox;
	private NumericUpDown limitUpDown;		
	private ColorBorderLabel titleLabel;        
	private ColorBorderLabel limitLabel;
	private ColorBorderLabel unitLabel;        		
	public SettingsPanel() {
		InitializeComponent();
		sectionName = StringTable.Get(-365103973);
		ControlHelper.Apply(this);
		ApplyTexts();
		ApplyColors();
		ArrangeControls();
		LoadSettings();
	}
	#region functions    
	private void SettingsPanel_Load(object sender, EventArgs e)
	{
		ArrangeControls();
	}

	private void SettingsPanel_Resize(object sender, EventArgs e) {
		ArrangeControls();
	}

	private void LimitUpDown_KeyDown(object sender, KeyEventArgs e) {
		// An empty, zero or non-numeric entry (a lone sign or separator) is reset to 1, the control's
		// Minimum.
		if (!int.TryParse(limitUpDown.Text, out int typed) || typed == 0) {
			limitUpDown.Value = 1;
			limitUpDown.Text = StringTable.Get(-365111318);
		}
		if (e.KeyData != Keys.Back && e.KeyData != Keys.Delete) {
			// Four digits matches Maximum = 9999. Keys.Subtract is blocked so no
			// minus sign can be typed.
			if (limitUpDown.Text.Length >= 4 || e.KeyCode == Keys.Subtract) {
				e.SuppressKeyPress = true;
				e.Handled = true;
			}
		}
	}
			
	/// <summary>
	/// Repeats the KeyDown check after the key has changed the text, so deleting the last digit or
	/// typing a lone zero is reset to 1 here.
	/// </summary>
	private void LimitUpDown_KeyUp(object sender, KeyEventArgs e) {
		if (!int.TryParse(limitUpDown.Text, out int typed) || typed == 0) {
			limitUpDown.Value = 1;
			limitUpDown.Text = StringTable.Get(-365111318);
		}
		if (e.KeyData != Keys.Back && e.KeyData != Keys.Delete) {
			if (limitUpDown.Text.Length >= 4 || e.KeyCode == Keys.Subtract) {
				e.SuppressKeyPress = true;
				e.Handled = true;
			}
		}
	}

	/// <summary>
	/// Each of the three color codes is optional, and an empty code leaves the designer colors.
	/// Background and text colors reach only direct children, since Controls is not recursive. The
	/// panel itself takes the background color but not the text color. The third code colors only
	/// the title's bottom line.
	/// </summary>
	private void ApplyColors() {
		string code = AppConfig.ColorCodes.GetCode(StringTable.Get(-365111935));
		if (!string.IsNullOrEmpty(code)) {
			Color backColor = AppConfig.ColorCodes.ToColor(code);
			BackColor = backColor;
			foreach (Control control in Controls) {
				control.BackColor = backColor;
			}
		}
		code = AppConfig.ColorCodes.GetCode(StringTable.Get(-365110715));
		if (!string.IsNullOrEmpty(code)) {
			Color foreColor = AppConfig.ColorCodes.ToColor(code);
			foreach (Control control in Controls) {
				control.ForeColor = foreColor;
			}
		}
		code = AppConfig.ColorCodes.GetCode(StringTable.Get(-365111900));
		if (!string.IsNullOrEmpty(code)) {
			Color lineColor = AppConfig.ColorCodes.ToColor(code);
			titleLabel.SetBottomBorderColor(lineColor);
		}
	}

	private void ApplyTexts() {
		titleLabel.Text = AppConfig.IniReader.GetText(StringTable.Get(-365112203), StringTable.Get(-365103723));
		firstOptionCheckBox.Text = AppConfig.IniReader.GetText(StringTable.Get(-365112203), StringTable.Get(-365103015));
		secondOptionCheckBox.Text = AppConfig.IniReader.GetText(StringTable.Get(-365112203), StringTable.Get(-365102999));
		limitLabel.Text = AppConfig.IniReader.GetText(StringTable.Get(-365112203), StringTable.Get(-365102737));
	}

	/// <summary>
	/// A missing or empty flag, or one equal to the -365117229 entry ignoring case, checks its box,
	/// and any other value unchecks it. A missing limit falls back to 200, the designer default. A
	/// stored limit must be an integer within 1 to 9999, since Convert.ToInt32 and the Value setter
	/// throw otherwise and nothing here catches it.
	/// </summary>
	private void LoadSettings() {
		string firstValue = AppConfig.IniStore.Value(sectionName, StringTable.Get(-365102951));
		if (string.IsNullOrEmpty(firstValue) || firstValue.ToLower() == StringTable.Get(-365117229)) {
			firstOptionCheckBox.Checked = true;
		}
		else {
			firstOptionCheckBox.Checked = false;
		}
		string secondValue = AppConfig.IniStore.Value(sectionName, StringTable.Get(-365102930));
		if (string.IsNullOrEmpty(secondValue) || secondValue.ToLower() == StringTable.Get(-365117229)) {
			secondOptionCheckBox.Checked = true;
		}
		else {
			secondOptionCheckBox.Checked = false;
		}
		string limitValue = AppConfig.IniStore.Value(sectionName, StringTable.Get(-365102721));
		if (string.IsNullOrEmpty(limitValue)) {
			limitUpDown.Value = 200;
			return;
		}
		limitUpDown.Value = Convert.ToInt32(limitValue);
	}

	/// <summary>
	/// Stacks the controls below the title with gaps of 4, 3 and 4 pixels. Each check box and the
	/// limit label is 40 pixels narrower than the title (two 20-pixel margins) and as tall as
	/// GetTextHeight says its wrapped text needs. For a 449-pixel title the check boxes get 409
	/// pixels.
	/// </summary>
	private void ArrangeControls() {
		int height = 0;
		int margin = 20;
		titleLabel.Location = new Point(12, 4);
		firstOptionCheckBox.Size = new Size(titleLabel.Size.Width - margin * 2, firstOptionCheckBox.Size.Height);
		height = ControlHelper.GetTextHeight(firstOptionCheckBox.Text, firstOptionCheckBox.Size.Width, 7, false);
		firstOptionCheckBox.Size = new Size(firstOptionCheckBox.Size.Width, height);
		firstOptionCheckBox.Location = new Point(titleLabel.Location.X + margin,
			titleLabel.Location.Y + titleLabel.Size.Height + 4);
		secondOptionCheckBox.Size = new Size(titleLabel.Size.Width - margin * 2, secondOptionCheckBox.Size.Height);
		height = ControlHelper.GetTextHeight(secondOptionCheckBox.Text, secondOptionCheckBox.Size.Width, 7, false);
		secondOptionCheckBox.Size = new Size(secondOptionCheckBox.Size.Width, height);
		secondOptionCheckBox.Location = new Point(firstOptionCheckBox.Location.X,
			firstOptionCheckBox.Location.Y + firstOptionCheckBox.Size.Height + 3);
		limitLabel.Size = new Size(titleLabel.Size.Width - margin * 2, limitLabel.Size.Height);
		height = ControlHelper.GetTextHeight(limitLabel.Text, limitLabel.Size.Width, 7, false);
		limitLabel.Size = new Size(limitLabel.Size.Width + 4, height);
		limitLabel.Location = new Point(secondOptionCheckBox.Location.X - 2,
			secondOptionCheckBox.Location.Y + secondOptionCheckBox.Size.Height + 4);
		unitLabel.Size = new Size(ControlHelper.GetTextWidth(unitLabel.Text, false) + 4, limitLabel.Size.Height);
		int labelWidth = ControlHelper.GetTextWidth(limitLabel.Text, false);
		// In right-to-left layout the spin box sits just left of where the label's text ends at
		// its right edge, with the unit label further left. Otherwise the spin box sits at an X
		// equal to the label's text width plus 31, with the unit label to its right.
		if (AppConfig.IsRightToLeft) {
			limitUpDown.Location = new Point((limitLabel.Location.X + limitLabel.Size.Width
				- labelWidth) - limitUpDown.Size.Width - 4, limitLabel.Location.Y - 1);
			unitLabel.Location = new Point(limitUpDown.Location.X - unitLabel.Size.Width - 5,
				limitLabel.Location.Y);
		}
		else {
			limitUpDown.Location = new Point(labelWidth + 31, limitLabel.Location.Y - 1);
			unitLabel.Location = new Point(limitUpDown.Location.X + limitUpDown.Size.Width + 5,
				limitLabel.Location.Y);
		}
		// The panel ends 20 pixels below the limit label: a label at Y 80 with height 25 gives a
		// height of 125.
		Size = new Size(Size.Width, limitLabel.Location.Y + limitLabel.Size.Height + 20);
	}

	/// <summary>
	/// Writes each value only when it differs from what is stored. A checked box is compared,
	/// ignoring case, with the -365117229 entry but stores the -365112721 entry. An unchecked box
	/// compares with -365117271 and stores -365112715. The limit is compared as Value.ToString().
	/// </summary>
	public void SaveSettings() {
		if (firstOptionCheckBox.Checked) {
			if (AppConfig.IniStore.Value(sectionName, StringTable.Get(-365102951)).ToLower() != StringTable.Get(-365117229)) {
				AppConfig.IniStore.Value(sectionName, StringTable.Get(-365102951), StringTable.Get(-365112721));
			}
		}
		else if (AppConfig.IniStore.Value(sectionName, StringTable.Get(-365102951)).ToLower() != StringTable.Get(-365117271)) {
			AppConfig.IniStore.Value(sectionName, StringTable.Get(-365102951), StringTable.Get(-365112715));
		}
		if (secondOptionCheckBox.Checked) {
			if (AppConfig.IniStore.Value(sectionName, StringTable.Get(-365102930)).ToLower() != StringTable.Get(-365117229)) {
				AppConfig.IniStore.Value(sectionName, StringTable.Get(-365102930), StringTable.Get(-365112721));
			}
		}
		else if (AppConfig.IniStore.Value(sectionName, StringTable.Get(-365102930)).ToLower() != StringTable.Get(-365117271)) {
			AppConfig.IniStore.Value(sectionName, StringTable.Get(-365102930), StringTable.Get(-365112715));
		}
		if (AppConfig.IniStore.Value(sectionName, StringTable.Get(-365102721)).ToLower() != limitUpDown.Value.ToString()) {
			AppConfig.IniStore.Value(sectionName, StringTable.Get(-365102721), limitUpDown.Value.ToString());
		}
	}
	#endregion
	#region "System.Windows.Forms.UserControl" members
	/// <summary>
	/// Disposes the components container only on an explicit dispose, not from a finalizer, then
	/// lets the base class release the child controls.
	/// </summary>
	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	#endregion
	#region Windows Form Designer generated code
	/// <summary>
	/// Designer layout; ArrangeControls replaces most of the positions and sizes set here during
	/// construction. BeginInit and EndInit bracket limitUpDown so Minimum, Maximum and Value are
	/// applied together, and its key handlers are attached here.
	/// </summary>
	private void InitializeComponent() {
		firstOptionCheckBox = new CheckBox();
		secondOptionCheckBox = new CheckBox();
		limitUpDown = new NumericUpDown();
		unitLabel = new ColorBorderLabel();
		limitLabel = new ColorBorderLabel();
		titleLabel = new ColorBorderLabel();
		((ISupportInitialize)limitUpDown).BeginInit();
		SuspendLayout();
		firstOptionCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		firstOptionCheckBox.Location = new Point(32, 74);
		firstOptionCheckBox.Name = StringTable.Get(-365102900);
		firstOptionCheckBox.Size = new Size(403, 24);
		firstOptionCheckBox.TabIndex = 1;
		firstOptionCheckBox.Text = StringTable.Get(-365102880);
		firstOptionCheckBox.UseMnemonic = false;
		firstOptionCheckBox.UseVisualStyleBackColor = true;
		secondOptionCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		secondOptionCheckBox.Location = new Point(32, 101);
		secondOptionCheckBox.Name = StringTable.Get(-365102823);
		secondOptionCheckBox.Size = new Size(403, 24);
		secondOptionCheckBox.TabIndex = 31;
		secondOptionCheckBox.Text = StringTable.Get(-365102803);
		secondOptionCheckBox.UseMnemonic = false;
		secondOptionCheckBox.UseVisualStyleBackColor = true;
		limitUpDown.AutoSize = true;
		limitUpDown.Location = new Point(164, 51);
		limitUpDown.Maximum = 9999;
		limitUpDown.Minimum = 1;
		limitUpDown.Name = StringTable.Get(-365102707);
		limitUpDown.Size = new Size(60, 20);
		limitUpDown.TabIndex = 32;
		limitUpDown.Value = 200;
		limitUpDown.KeyDown += LimitUpDown_KeyDown;
		limitUpDown.KeyUp += LimitUpDown_KeyUp;
		unitLabel.SetBottomBorderColor(Color.Transparent);
		unitLabel.SetTopBorderColor(Color.Transparent);
		unitLabel.SetLeftBorderColor(Color.Transparent);
		unitLabel.SetRightBorderColor(Color.Transparent);
		unitLabel.Location = new Point(230, 47);
		unitLabel.Name = StringTable.Get(-365102689);
		unitLabel.Size = new Size(34, 25);
		unitLabel.TabIndex = 36;
		unitLabel.Text = StringTable.Get(-365112049);
		unitLabel.TextAlign = ContentAlignment.MiddleLeft;
		unitLabel.UseMnemonic = false;
		limitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		limitLabel.SetBottomBorderColor(Color.Transparent);
		limitLabel.SetTopBorderColor(Color.Transparent);
		limitLabel.SetLeftBorderColor(Color.Transparent);
		limitLabel.SetRightBorderColor(Color.Transparent);
		limitLabel.Location = new Point(29, 46);
		limitLabel.Name = StringTable.Get(-365102684);
		limitLabel.Size = new Size(449, 25);
		limitLabel.TabIndex = 35;
		limitLabel.Text = StringTable.Get(-365102770);
		limitLabel.TextAlign = ContentAlignment.MiddleLeft;
		limitLabel.UseMnemonic = false;
		titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		titleLabel.SetBottomBorderColor(Color.LightGray);
		titleLabel.SetTopBorderColor(Color.Transparent);
		titleLabel.SetLeftBorderColor(Color.Transparent);
		titleLabel.SetRightBorderColor(Color.Transparent);
		titleLabel.Location = new Point(13, 6);
		titleLabel.Name = StringTable.Get(-365110390);
		titleLabel.Size = new Size(449, 23);
		titleLabel.TabIndex = 34;
		titleLabel.Text = StringTable.Get(-365111835);
		titleLabel.TextAlign = ContentAlignment.MiddleLeft;
		titleLabel.UseMnemonic = false;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		BackColor = Color.White;
		Controls.Add(unitLabel);
		Controls.Add(limitUpDown);
		Controls.Add(limitLabel);
		Controls.Add(titleLabel);
		Controls.Add(secondOptionCheckBox);
		Controls.Add(firstOptionCheckBox);
		Name = StringTable.Get(-365102666);
		Size = new Size(474, 196);
		Load += SettingsPanel_Load;
		Resize += SettingsPanel_Resize;
		((ISupportInitialize)limitUpDown).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}
	#endregion
}
