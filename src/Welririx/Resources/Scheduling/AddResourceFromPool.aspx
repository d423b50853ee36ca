<%@ Page Language="C#" Inherits="Welririx.Resources.Scheduling.AddResourceFromPool" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:NavigationBar id="navBar" runat="server" />
<wrx:GroupArea id="GroupArea1" runat="server" Text="Resource pool">
	<wrx:DropDownBox id="ddbPool" runat="server">
		<wrx:DropDownItem id="dropDownItem1" runat="server" Value="Employee" Text="Employee" />
		<wrx:DropDownItem id="dropDownItem2" runat="server" Value="Fleet" Text="Fleet" />
		<wrx:DropDownItem id="dropDownItem3" runat="server" Value="Plant" Text="Plant" />
		<wrx:DropDownItem id="dropDownItem4" runat="server" Value="Vehicle" Text="Vehicle" />
	</wrx:DropDownBox>
	<wrx:EditBox id="ebPoolID" runat="server" />
</wrx:GroupArea>
