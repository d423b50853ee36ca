<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleRequestAddResource" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:NavigationBar id="NavigationBar1" runat="server">
	<wrx:Button id="btnCancel" runat="server" Text="Cancel" Rule="CloseAddResource" />
	<wrx:Button id="btnNext" runat="server" Text="Next" Rule="OnResInfoPageNext" />
</wrx:NavigationBar>
<%-- The code-behind declares a Group item, but a group can't be added as a resource: it is not offered. --%>
<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" />
<wrx:GroupArea id="GROUPAREA1" runat="server" Text="Find a resource">
	<%-- A change of the type runs OnResTypeChanged. --%>
	<wrx:DropDownBox id="ddbType" runat="server" ChangeRule="OnResTypeChanged">
		<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" Text="Employee Pool" />
		<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" Text="Fleet Equipment Pool" />
		<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" Text="Plant Equipment Pool" />
		<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" Text="Vehicle Pool" />
	</wrx:DropDownBox>
	<wrx:EditBox id="ebID" runat="server" />
	<wrx:EditBox id="ebTypeCode" runat="server" />
	<wrx:EditBox id="ebJobClass" runat="server" />
</wrx:GroupArea>
