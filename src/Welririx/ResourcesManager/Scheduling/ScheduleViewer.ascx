<%@ Control Language="C#" Inherits="SchedulingApplet.ScheduleViewer" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:ScheduleViewer id="SchedViewer" runat="server" />
<wrx:ScheduleViewerLegend id="SchedViewerLegend" runat="server" />
