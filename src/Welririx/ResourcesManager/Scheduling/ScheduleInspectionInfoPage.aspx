<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleInspectionInfoPage" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:GroupArea id="GROUPAREA1" runat="server" Text="Search criteria">
	<wrx:DropDownBox id="ddbType" runat="server" ChangeRule="OnTypeChanged">
		<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" Text="Usage group" />
		<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" Text="Employee pool" />
		<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" Text="Fleet equipment pool" />
		<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" Text="Plant equipment pool" />
		<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" Text="Vehicle pool" />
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
	<wrx:CheckBox id="cbNonWorkHour" runat="server" Text="Use non-work hours" />
</wrx:GroupArea>
<wrx:NavigationBar id="NavigationBar1" runat="server">
	<wrx:Button id="btnNext" runat="server" Text="Next" Rule="OnInfoPageNext" />
	<wrx:Button id="btnCancel" runat="server" Text="Cancel" Rule="DefaultCloseRule" />
</wrx:NavigationBar>
