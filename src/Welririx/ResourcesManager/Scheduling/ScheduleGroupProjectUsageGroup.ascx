<%@ Control Language="C#" Inherits="SchedulingApplet.ScheduleGroupProjectUsageGroup" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:GroupArea id="GROUPAREA1" runat="server" Text="Free time of the usage groups">
	<wrx:Grid id="gGroupSchedules" runat="server" DataKey="gcGKey">
		<wrx:GridColumn id="gcGDate" runat="server" Text="Date" />
		<wrx:GridColumn id="gcGTimeRange" runat="server" Text="Time" />
		<wrx:GridColumn id="gcGAvailability" runat="server" Text="Availability" />
		<wrx:GridColumn id="gcGGroupID" runat="server" Text="Group" />
		<wrx:GridColumn id="gcGDescription" runat="server" Text="Description" />
		<wrx:GridColumn id="gcGKey" runat="server" Text="Key" />
		<wrx:GridColumn id="gcGSort" runat="server" Text="Sort" />
	</wrx:Grid>
	<wrx:Button id="btnPrevious" runat="server" Text="Previous" Rule="OnTablePrev" />
	<wrx:Button id="btnCheckAvail" runat="server" Text="Check availability" Rule="OnCheckScheduleGroup" />
	<wrx:Button id="btnScheduleUsage" runat="server" Text="Schedule" Rule="OnTableNext" />
</wrx:GroupArea>
