<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleGroupProjectAddResourceTable" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:NavigationBar id="NavigationBar1" runat="server">
	<wrx:Button id="btnPrevious" runat="server" Text="Previous" Rule="OnResTablePrev" />
	<wrx:Button id="btnAdd" runat="server" Text="Add" Rule="OnAddNewResource" />
	<wrx:Button id="btnClose" runat="server" Text="Close" Rule="CloseAddResource" />
</wrx:NavigationBar>
<wrx:DropDownItem id="ddbGroup" runat="server" Visible="false" />
<wrx:DropDownItem id="ddbEmpPool" runat="server" Visible="false" />
<wrx:DropDownItem id="ddbFeqPool" runat="server" Visible="false" />
<wrx:DropDownItem id="ddbPeqPool" runat="server" Visible="false" />
<wrx:DropDownItem id="ddbVehPool" runat="server" Visible="false" />
<wrx:GroupArea id="GROUPAREA1" runat="server" Text="Free time of the pool's resources">
	<wrx:Grid id="gPoolSchedules" runat="server" DataKey="gcPKey">
		<wrx:GridColumn id="gcPDate" runat="server" Text="Date" />
		<wrx:GridColumn id="gcPTimeRange" runat="server" Text="Time" />
		<wrx:GridColumn id="gcPResource" runat="server" Text="Resource" />
		<wrx:GridColumn id="gcPResourceKey" runat="server" Text="Resource Key" />
		<wrx:GridColumn id="gcGKey" runat="server" Bind="gcPKey" Text="Key" />
		<wrx:GridColumn id="gcGSort" runat="server" Bind="gcPSort" Text="Sort" />
	</wrx:Grid>
</wrx:GroupArea>
