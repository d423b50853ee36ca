<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleRequestAddResourceTable" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:NavigationBar id="NavigationBar1" runat="server">
	<wrx:Button id="btnPrev" runat="server" Text="Previous" Rule="OnResTablePrev" />
	<wrx:Button id="btnCancel" runat="server" Text="Cancel" Rule="CloseAddResource" />
	<wrx:Button id="btnAdd" runat="server" Text="Add" Rule="OnAddNewResource" />
</wrx:NavigationBar>
<%-- Type items the code-behind declares; this page has no type box. --%>
<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" />
<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" />
<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" />
<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" />
<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" />
<wrx:GroupArea id="GROUPAREA1" runat="server" Text="Free resources on the day">
	<%-- The rows carry gcPKey/gcPSort, not gcGKey/gcGSort. --%>
	<wrx:Grid id="gPoolSchedules" runat="server" DataKey="gcPKey">
		<wrx:GridColumn id="gcPDate" runat="server" Text="Date" />
		<wrx:GridColumn id="gcPTimeRange" runat="server" Text="Time" />
		<wrx:GridColumn id="gcPResource" runat="server" Text="Resource" />
		<wrx:GridColumn id="gcPResourceKey" runat="server" Text="Resource Key" />
		<wrx:GridColumn id="gcPKey" runat="server" Text="Key" />
		<wrx:GridColumn id="gcPSort" runat="server" Text="Sort" />
	</wrx:Grid>
</wrx:GroupArea>
