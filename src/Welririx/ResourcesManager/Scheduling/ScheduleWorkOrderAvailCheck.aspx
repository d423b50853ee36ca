<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleWorkOrderAvailCheck" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:NavigationBar id="NavigationBar1" runat="server" Text="Resource availability">
	<wrx:Button id="btnCloseViewer" runat="server" Text="Close" Rule="CloseScheduleViewer" />
</wrx:NavigationBar>
<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" Text="Usage group" />
<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" Text="Employee pool" />
<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" Text="Fleet equipment pool" />
<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" Text="Plant equipment pool" />
<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" Text="Vehicle pool" />
<wrx:UserControlContainer id="SchedViewerContainer" runat="server" />
<wrx:ScheduleViewerLegend id="ScheduleViewerLegend1" runat="server" />
