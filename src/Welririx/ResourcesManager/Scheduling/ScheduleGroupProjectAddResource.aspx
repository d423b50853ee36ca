<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ScheduleGroupProjectAddResource" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:NavigationBar id="NavigationBar1" runat="server">
	<wrx:Button id="btnNext" runat="server" Text="Next" Rule="OnResInfoPageNext" />
	<wrx:Button id="btnClose" runat="server" Text="Close" Rule="CloseAddResource" />
</wrx:NavigationBar>
<wrx:GroupArea id="GROUPAREA1" runat="server" Text="Resource to add">
	<wrx:DropDownBox id="ddbType" runat="server" ChangeRule="OnResTypeChanged">
		<wrx:DropDownItem id="ddbGroup" runat="server" Value="Group" Text="Usage group" Visible="false" />
		<wrx:DropDownItem id="ddbEmpPool" runat="server" Value="Employee" Text="Employee pool" />
		<wrx:DropDownItem id="ddbFeqPool" runat="server" Value="Fleet" Text="Fleet equipment pool" />
		<wrx:DropDownItem id="ddbPeqPool" runat="server" Value="Plant" Text="Plant equipment pool" />
		<wrx:DropDownItem id="ddbVehPool" runat="server" Value="Vehicle" Text="Vehicle pool" />
	</wrx:DropDownBox>
	<wrx:EditBox id="ebTypeCode" runat="server" />
	<wrx:EditBox id="ebID" runat="server" />
	<wrx:EditBox id="ebJobClass" runat="server" />
</wrx:GroupArea>
