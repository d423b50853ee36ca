<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleRequestSchedPage" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:NavigationBar id="NavigationBar1" runat="server">
	<wrx:Button id="btnPrev" runat="server" Text="Previous" Rule="OnSchedPrev" />
	<wrx:Button id="btnRefresh" runat="server" Text="Refresh" Rule="OnRefreshSchedule" />
	<wrx:Button id="btnSchedule" runat="server" Text="Schedule" Rule="OnScheduleRequest" />
</wrx:NavigationBar>
<%-- Type items the code-behind declares; this page has no type box. --%>
<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" />
<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" />
<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" />
<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" />
<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" />
<wrx:Label id="lbDate" runat="server" />
<wrx:EditBox id="ebFromTime" runat="server" Format="Time" />
<wrx:EditBox id="ebToTime" runat="server" Format="Time" />
<wrx:HTMLComments id="htmlWorkDesc" runat="server" />
<%-- The applet swaps ScheduleViewer.ascx (viewer SchedViewer) in here. --%>
<wrx:UserControlContainer id="SchedViewerContainer" runat="server" />
<wrx:ScheduleViewerLegend id="ScheduleViewerLegend1" runat="server" />
