<%@ Control Language="C#" Inherits="SchedulingApplet.ScheduleUsageGroup" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" Text="Usage group" />
<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" Text="Employee pool" />
<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" Text="Fleet equipment pool" />
<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" Text="Plant equipment pool" />
<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" Text="Vehicle pool" />
<wrx:Grid id="gGroupSchedules" runat="server" DataKey="gcGKey">
	<wrx:GridColumn id="gcGDate" runat="server" Text="Date" />
	<wrx:GridColumn id="gcGTimeRange" runat="server" Text="Time" />
	<wrx:GridColumn id="gcGAvailability" runat="server" Text="Availability" />
	<wrx:GridColumn id="gcGGroupID" runat="server" Text="Group" />
	<wrx:GridColumn id="gcGDescription" runat="server" Text="Description" />
	<wrx:GridColumn id="gcGKey" runat="server" Text="Key" />
	<wrx:GridColumn id="gcGSort" runat="server" Text="Sort" />
</wrx:Grid>
<wrx:Button id="btnTablePrev" runat="server" Text="Previous" Rule="OnTablePrev" />
<wrx:Button id="btnCheckAvail" runat="server" Text="Check availability" Rule="OnCheckScheduleGroup" />
<wrx:Button id="btnTableNext" runat="server" Text="Next" Rule="OnTableNext" />
