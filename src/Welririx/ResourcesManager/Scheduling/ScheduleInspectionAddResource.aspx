<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleInspectionAddResource" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" Visible="false" />
<wrx:GroupArea id="GROUPAREA1" runat="server" Text="Resource pool">
	<wrx:DropDownBox id="ddbType" runat="server" ChangeRule="OnResTypeChanged">
		<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" Text="Employee pool" />
		<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" Text="Fleet equipment pool" />
		<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" Text="Plant equipment pool" />
		<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" Text="Vehicle pool" />
	</wrx:DropDownBox>
	<wrx:EditBox id="ebID" runat="server" />
	<wrx:EditBox id="ebTypeCode" runat="server" />
	<wrx:EditBox id="ebJobClass" runat="server" />
</wrx:GroupArea>
<wrx:NavigationBar id="NavigationBar1" runat="server">
	<wrx:Button id="btnNext" runat="server" Text="Next" Rule="OnResInfoPageNext" />
	<wrx:Button id="btnCancel" runat="server" Text="Cancel" Rule="CloseAddResource" />
</wrx:NavigationBar>
