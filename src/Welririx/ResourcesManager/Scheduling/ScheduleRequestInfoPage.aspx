<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleRequestInfoPage" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:NavigationBar id="NavigationBar1" runat="server">
	<wrx:Button id="btnNext" runat="server" Text="Next" Rule="OnInfoPageNext" />
</wrx:NavigationBar>
<wrx:GroupArea id="GROUPAREA1" runat="server" Text="Find free time">
	<%-- A change of the type runs OnTypeChanged. --%>
	<wrx:DropDownBox id="ddbType" runat="server" ChangeRule="OnTypeChanged">
		<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" Text="Usage Group" />
		<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" Text="Employee Pool" />
		<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" Text="Fleet Equipment Pool" />
		<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" Text="Plant Equipment Pool" />
		<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" Text="Vehicle Pool" />
	</wrx:DropDownBox>
	<wrx:EditBox id="ebID" runat="server" />
	<wrx:EditBox id="ebTypeCode" runat="server" />
	<wrx:SearchRange id="srDateRange" runat="server">
		<wrx:EditBox id="srStartDate" runat="server" Format="Date" />
		<wrx:EditBox id="srEndDate" runat="server" Format="Date" />
	</wrx:SearchRange>
	<wrx:EditBox id="ebStartTime" runat="server" Format="Time" />
	<wrx:EditBox id="ebEndTime" runat="server" Format="Time" />
	<wrx:EditBox id="ebDuration" runat="server" Format="Time" />
	<wrx:CheckBox id="cbNonWorkHour" runat="server" Text="Include non-working hours" />
</wrx:GroupArea>
