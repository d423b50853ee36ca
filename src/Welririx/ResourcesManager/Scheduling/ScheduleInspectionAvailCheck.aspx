<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleInspectionAvailCheck" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" Visible="false" />
<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" Visible="false" />
<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" Visible="false" />
<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" Visible="false" />
<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" Visible="false" />
<wrx:ScheduleViewer id="ScheduleViewer" runat="server" Visible="false" />
<wrx:UserControlContainer id="SchedViewerContainer" runat="server" />
<wrx:ScheduleViewerLegend id="ScheduleViewerLegend1" runat="server" />
<wrx:NavigationBar id="NavigationBar1" runat="server">
	<wrx:Button id="btnClose" runat="server" Text="Close" Rule="CloseScheduleViewer" />
</wrx:NavigationBar>
