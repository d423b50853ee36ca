<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleInspectionPoolTable" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" Visible="false" />
<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" Visible="false" />
<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" Visible="false" />
<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" Visible="false" />
<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" Visible="false" />
<wrx:GroupArea id="GROUPAREA1" runat="server" Text="Resource pool availability">
	<wrx:Grid id="gPoolSchedules" runat="server" DataKey="gcPKey" SelectRule="OnSelectPoolTable">
		<wrx:GridColumn id="gcPDate" runat="server" Text="Date" />
		<wrx:GridColumn id="gcPTimeRange" runat="server" Text="Time" />
		<wrx:GridColumn id="gcPResource" runat="server" Text="Resource" />
		<wrx:GridColumn id="gcPResourceKey" runat="server" Text="Resource key" />
		<wrx:GridColumn id="gcPKey" runat="server" Text="Key" />
		<wrx:GridColumn id="gcPSort" runat="server" Text="Sort" />
	</wrx:Grid>
	<wrx:EditBox id="ebFromTime" runat="server" Format="Time" />
	<wrx:EditBox id="ebToTime" runat="server" Format="Time" />
	<wrx:HTMLComments id="htmlWorkDesc" runat="server" />
</wrx:GroupArea>
<wrx:NavigationBar id="NavigationBar1" runat="server">
	<wrx:Button id="btnBack" runat="server" Text="Back" Rule="OnTablePrev" />
	<wrx:Button id="btnSchedule" runat="server" Text="Schedule" Rule="OnSchedulePoolInspection" />
</wrx:NavigationBar>
