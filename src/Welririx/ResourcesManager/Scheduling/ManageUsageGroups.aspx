<%@ Page Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.ManageUsageGroups" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:NavigationBar id="NavigationBar1" runat="server" />
<wrx:GroupBox id="Groupbox1" runat="server" Text="Usage groups">
	<wrx:Tree id="trUsageGroups" runat="server" />
</wrx:GroupBox>
<wrx:Splitter id="Splitter1" runat="server" />
<wrx:GroupBox id="Groupbox2" runat="server" Text="Details">
	<wrx:UserControlContainer id="uccDetails" runat="server" />
</wrx:GroupBox>
