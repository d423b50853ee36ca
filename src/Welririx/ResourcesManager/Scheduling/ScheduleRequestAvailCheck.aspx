<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleRequestAvailCheck" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:NavigationBar id="NavigationBar1" runat="server">
	<wrx:Button id="btnClose" runat="server" Text="Close" Rule="CloseScheduleViewer" />
</wrx:NavigationBar>
<%-- Type items the code-behind declares; this page has no type box. --%>
<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" />
<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" />
<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" />
<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" />
<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" />
<%-- The applet swaps ScheduleViewer.ascx (viewer SchedViewer) in here. --%>
<wrx:UserControlContainer id="SchedViewerContainer" runat="server" />
<wrx:ScheduleViewerLegend id="ScheduleViewerLegend1" runat="server" />
