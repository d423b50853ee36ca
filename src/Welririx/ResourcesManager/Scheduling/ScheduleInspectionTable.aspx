<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleInspectionTable" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" Visible="false" />
<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" Visible="false" />
<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" Visible="false" />
<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" Visible="false" />
<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" Visible="false" />
<wrx:GroupArea id="GROUPAREA1" runat="server" Text="Usage group availability">
	<wrx:Grid id="gGroupSchedules" runat="server" DataKey="gcGKey">
		<wrx:GridColumn id="gcGDate" runat="server" Text="Date" />
		<wrx:GridColumn id="gcGTimeRange" runat="server" Text="Time" />
		<wrx:GridColumn id="gcGAvailability" runat="server" Text="Availability" />
		<wrx:GridColumn id="gcGGroupID" runat="server" Text="Group" />
		<wrx:GridColumn id="gcGKey" runat="server" Text="Key" />
		<wrx:GridColumn id="gcGSort" runat="server" Text="Sort" />
	</wrx:Grid>
</wrx:GroupArea>
<wrx:NavigationBar id="NavigationBar1" runat="server">
	<wrx:Button id="btnBack" runat="server" Text="Back" Rule="OnTablePrev" />
	<wrx:Button id="btnCheck" runat="server" Text="Check availability" Rule="OnCheckScheduleGroup" />
	<wrx:Button id="btnNext" runat="server" Text="Next" Rule="OnTableNext" />
</wrx:NavigationBar>
