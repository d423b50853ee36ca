<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleRequestTable" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:NavigationBar id="NavigationBar1" runat="server">
	<wrx:Button id="btnPrev" runat="server" Text="Previous" Rule="OnTablePrev" />
	<wrx:Button id="btnCheck" runat="server" Text="Check Availability" Rule="OnCheckScheduleGroup" />
	<wrx:Button id="btnNext" runat="server" Text="Next" Rule="OnTableNext" />
</wrx:NavigationBar>
<%-- Type items the code-behind declares; this page has no type box. --%>
<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" />
<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" />
<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" />
<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" />
<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" />
<wrx:GroupArea id="GROUPAREA1" runat="server" Text="Free time of usage groups">
	<wrx:Grid id="gGroupSchedules" runat="server" DataKey="gcGKey">
		<wrx:GridColumn id="gcGDate" runat="server" Text="Date" />
		<wrx:GridColumn id="gcGTimeRange" runat="server" Text="Time" />
		<wrx:GridColumn id="gcGAvailability" runat="server" Text="Availability" />
		<wrx:GridColumn id="gcGGroupID" runat="server" Text="Group" />
		<wrx:GridColumn id="gcGKey" runat="server" Text="Key" />
		<wrx:GridColumn id="gcGSort" runat="server" Text="Sort" />
	</wrx:Grid>
</wrx:GroupArea>
