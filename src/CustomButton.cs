/*
 * Button whose one string sets both its name and caption; it auto-sizes and fills its container
 * with a 3-pixel margin.
 */
using System.Windows.Forms;

public class CustomButton : Button
{

	public CustomButton(string _Text)
	{

		AutoSize = true;
		Dock = DockStyle.Fill;
		System.Windows.Forms.Padding a = new System.Windows.Forms.Padding(3);
		Margin = a;
		Name = _Text;
		Text = _Text;
		UseVisualStyleBackColor = true;

	}
}
