using System.Linq;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Scheduling.Tests
{
	public class AddResourceFromPoolTests
	{
		[Fact]
		public void OpeningShowsThePoolWindowWithItsControls()
		{
			Host.Reset();
			var result = Host.OpenApplet(typeof(Welririx.Resources.Scheduling.AddResourceFromPoolApplet).FullName, new object[0], null, null);

			Assert.True(result.IsSuccess, result.ToString());
			Window w = Host.Current;
			Assert.Equal("AddResourceFromPool.aspx", w.Page.ViewPage);
			Assert.IsType<Welririx.Resources.Scheduling.AddResourceFromPool>(w.Page);
			Assert.Equal(536, w.Width);
			Assert.IsType<NavigationBar>(w.Find("navBar"));
			Assert.IsType<GroupArea>(w.Find("GroupArea1"));
			Assert.IsType<EditBox>(w.Find("ebPoolID"));
			var pool = Assert.IsType<DropDownBox>(w.Find("ddbPool"));
			Assert.Equal(new[] { "Employee", "Fleet", "Plant", "Vehicle" }, pool.Controls.OfType<DropDownItem>().Select(i => i.Value));
			var field = typeof(Welririx.Resources.Scheduling.AddResourceFromPool).GetField("ddbPool", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			Assert.Same(pool, field.GetValue(w.Page));
		}
	}
}
