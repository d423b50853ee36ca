<%@ Control Language="C#" Inherits="SchedulingApplet.ScheduleUsageGroupFinal" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:Label id="lbDate" runat="server" />
<wrx:UserControlContainer id="SchedViewerContainer" runat="server" />
<wrx:ScheduleViewerLegend id="ScheduleViewerLegend1" runat="server" />
<wrx:EditBox id="ebFromTime" runat="server" />
<wrx:EditBox id="ebToTime" runat="server" />
<wrx:HTMLComments id="htmlWorkDesc" runat="server" />
<wrx:Button id="btnFinalPrevious" runat="server" Text="Previous" Rule="OnSchedPrev" />
<wrx:Button id="btnFinalRefresh" runat="server" Text="Refresh" Rule="OnRefreshSchedule" />
<wrx:Button id="btnFinalSchedule" runat="server" Text="Schedule" Rule="OnScheduleWorkOrder" />
