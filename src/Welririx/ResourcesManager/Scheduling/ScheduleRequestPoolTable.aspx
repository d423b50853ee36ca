<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleRequestPoolTable" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:NavigationBar id="NavigationBar1" runat="server">
	<wrx:Button id="btnPrev" runat="server" Text="Previous" Rule="OnTablePrev" />
	<wrx:Button id="btnSchedule" runat="server" Text="Schedule" Rule="OnSchedulePoolRequest" />
</wrx:NavigationBar>
<%-- Type items the code-behind declares; this page has no type box. --%>
<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" />
<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" />
<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" />
<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" />
<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" />
<wrx:GroupArea id="GROUPAREA1" runat="server" Text="Free time in the pool">
	<%-- Selecting a row runs OnSelectPoolTable. gcPDate stays before gcPTimeRange: that rule reads the date
	     until it reaches the time range. The rows carry gcPKey/gcPSort, not gcGKey/gcGSort. --%>
	<wrx:Grid id="gPoolSchedules" runat="server" DataKey="gcPKey" SelectRule="OnSelectPoolTable">
		<wrx:GridColumn id="gcPDate" runat="server" Text="Date" />
		<wrx:GridColumn id="gcPTimeRange" runat="server" Text="Time" />
		<wrx:GridColumn id="gcPResource" runat="server" Text="Resource" />
		<wrx:GridColumn id="gcPResourceKey" runat="server" Text="Resource Key" />
		<wrx:GridColumn id="gcPKey" runat="server" Text="Key" />
		<wrx:GridColumn id="gcPSort" runat="server" Text="Sort" />
	</wrx:Grid>
	<wrx:EditBox id="ebFromTime" runat="server" Format="Time" />
	<wrx:EditBox id="ebToTime" runat="server" Format="Time" />
	<wrx:HTMLComments id="htmlWorkDesc" runat="server" />
</wrx:GroupArea>
