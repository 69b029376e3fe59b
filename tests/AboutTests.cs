/*
 * Opens the About form over an owner form, checks its title and main label, then clicks Close and
 * checks that the form is disposed.
 */
using System.Reflection;
using System.Windows.Forms;
using iYakGui;
using Xunit;

[Collection("WinForms")]
public class AboutTests
{
	[Fact]
	public void AboutShowsTheAssemblysProductAndCloses()
	{
		Assembly assembly = typeof(frmAbout).Assembly;
		Form owner = new Form();
		owner.Show();
		frmAbout about = new frmAbout();
		about.Show(owner);
		Assert.Equal("About iYak", about.Text);
		Assert.Equal(assembly.GetCustomAttribute<AssemblyConfigurationAttribute>().Configuration + " Version 1-00 (1.0.0.0)\n\n"
			+ assembly.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright, about.lblMain.Text);
		((Button)about.Controls["btnClose"]).PerformClick();
		Assert.True(about.IsDisposed);
		owner.Close();
	}
}
