<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleGroupProjectAvailCheck" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:NavigationBar id="NavigationBar1" runat="server">
	<wrx:Button id="btnClose" runat="server" Text="Close" Rule="CloseScheduleViewer" />
</wrx:NavigationBar>
<wrx:DropDownItem id="ddbGroup" runat="server" Visible="false" />
<wrx:DropDownItem id="ddbEmpPool" runat="server" Visible="false" />
<wrx:DropDownItem id="ddbFeqPool" runat="server" Visible="false" />
<wrx:DropDownItem id="ddbPeqPool" runat="server" Visible="false" />
<wrx:DropDownItem id="ddbVehPool" runat="server" Visible="false" />
<wrx:ScheduleViewer id="ScheduleViewer" runat="server" Visible="false" />
<wrx:UserControlContainer id="SchedViewerContainer" runat="server" />
<wrx:ScheduleViewerLegend id="ScheduleViewerLegend1" runat="server" />
