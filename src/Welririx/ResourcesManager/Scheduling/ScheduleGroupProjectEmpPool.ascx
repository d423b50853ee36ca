<%@ Control Language="C#" Inherits="SchedulingApplet.ScheduleGroupProjectEmpPool" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:GroupArea id="GROUPAREA1" runat="server" Text="Free time of the pool employees">
	<wrx:Grid id="gEmpPoolSchedules" runat="server" DataKey="gcPKey" SelectRule="OnSelectPoolTable">
		<wrx:GridColumn id="gcPDate" runat="server" Text="Date" />
		<wrx:GridColumn id="gcPTimeRange" runat="server" Text="Time" />
		<wrx:GridColumn id="gcPResource" runat="server" Text="Employee" />
		<wrx:GridColumn id="gcFName" runat="server" Text="First Name" />
		<wrx:GridColumn id="gcLName" runat="server" Text="Last Name" />
		<wrx:GridColumn id="gcPResourceKey" runat="server" Text="Resource Key" />
		<wrx:GridColumn id="gcPKey" runat="server" Text="Key" />
		<wrx:GridColumn id="gcPSort" runat="server" Text="Sort" />
	</wrx:Grid>
	<wrx:EditBox id="ebFromTime" runat="server" Format="Time" />
	<wrx:EditBox id="ebToTime" runat="server" Format="Time" />
	<wrx:HTMLComments id="htmlWorkDesc" runat="server" />
	<wrx:Button id="btnPrevious" runat="server" Text="Previous" Rule="OnTablePrev" />
	<wrx:Button id="btnSchedule" runat="server" Text="Schedule" Rule="OnSchedulePoolGroupProject" />
</wrx:GroupArea>
