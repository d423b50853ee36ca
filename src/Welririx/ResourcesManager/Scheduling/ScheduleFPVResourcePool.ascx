<%@ Control Language="C#" Inherits="SchedulingApplet.ScheduleFPVResourcePool" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" Text="Usage group" />
<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" Text="Employee pool" />
<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" Text="Fleet equipment pool" />
<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" Text="Plant equipment pool" />
<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" Text="Vehicle pool" />
<wrx:GroupArea id="GROUPAREA1" runat="server" Text="Free equipment">
	<wrx:Grid id="gFPVPoolSchedules" runat="server" DataKey="gcPKey" SelectRule="OnSelectPoolTable">
		<wrx:GridColumn id="gcPDate" runat="server" Text="Date" />
		<wrx:GridColumn id="gcPTimeRange" runat="server" Text="Time" />
		<wrx:GridColumn id="gcPResource" runat="server" Text="Asset" />
		<wrx:GridColumn id="gcDescription" runat="server" Text="Description" />
		<wrx:GridColumn id="gcPResourceKey" runat="server" Text="Key" />
		<wrx:GridColumn id="gcPKey" runat="server" Text="Row" />
		<wrx:GridColumn id="gcPSort" runat="server" Text="Sort" />
	</wrx:Grid>
	<wrx:EditBox id="ebFromTime" runat="server" />
	<wrx:EditBox id="ebToTime" runat="server" />
	<wrx:HTMLComments id="htmlWorkDesc" runat="server" />
	<wrx:Button id="btnSchedule" runat="server" Text="Schedule" Rule="OnSchedulePoolWorkOrder" />
</wrx:GroupArea>
