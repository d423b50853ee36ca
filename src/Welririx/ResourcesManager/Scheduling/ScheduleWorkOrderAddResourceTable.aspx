<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleWorkOrderAddResourceTable" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:NavigationBar id="NavigationBar1" runat="server" Text="Add resource">
	<wrx:Button id="btnResPrev" runat="server" Text="Previous" Rule="OnResTablePrev" />
	<wrx:Button id="btnResOk" runat="server" Text="OK" Rule="OnAddNewResource" />
	<wrx:Button id="btnResCancel" runat="server" Text="Cancel" Rule="CloseAddResource" />
</wrx:NavigationBar>
<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" Text="Usage group" />
<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" Text="Employee pool" />
<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" Text="Fleet equipment pool" />
<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" Text="Plant equipment pool" />
<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" Text="Vehicle pool" />
<wrx:GroupArea id="GROUPAREA1" runat="server" Text="Free resources">
	<wrx:Grid id="gPoolSchedules" runat="server" DataKey="gcPKey">
		<wrx:GridColumn id="gcPDate" runat="server" Text="Date" />
		<wrx:GridColumn id="gcPTimeRange" runat="server" Text="Time" />
		<wrx:GridColumn id="gcPResource" runat="server" Text="Resource" />
		<wrx:GridColumn id="gcPResourceKey" runat="server" Text="Key" />
		<wrx:GridColumn id="gcPKey" runat="server" Text="Row" />
		<wrx:GridColumn id="gcPSort" runat="server" Text="Sort" />
	</wrx:Grid>
</wrx:GroupArea>
