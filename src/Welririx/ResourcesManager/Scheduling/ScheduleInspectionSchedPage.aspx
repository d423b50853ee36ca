<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleInspectionSchedPage" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" Visible="false" />
<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" Visible="false" />
<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" Visible="false" />
<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" Visible="false" />
<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" Visible="false" />
<wrx:Label id="lbDate" runat="server" />
<wrx:ScheduleViewer id="ScheduleViewer" runat="server" Visible="false" />
<wrx:UserControlContainer id="SchedViewerContainer" runat="server" />
<wrx:ScheduleViewerLegend id="ScheduleViewerLegend1" runat="server" />
<wrx:EditBox id="ebFromTime" runat="server" Format="Time" Required="true" />
<wrx:EditBox id="ebToTime" runat="server" Format="Time" Required="true" />
<wrx:HTMLComments id="htmlWorkDesc" runat="server" />
<wrx:NavigationBar id="NavigationBar1" runat="server">
	<wrx:Button id="btnBack" runat="server" Text="Back" Rule="OnSchedPrev" />
	<wrx:Button id="btnRefresh" runat="server" Text="Refresh" Rule="OnRefreshSchedule" />
	<wrx:Button id="btnSchedule" runat="server" Text="Schedule" Rule="OnScheduleInspection" />
</wrx:NavigationBar>
