<%@ Page Language="C#" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:NavigationBar id="NavigationBar1" runat="server" />
<wrx:GroupBox id="Groupbox1" runat="server" Text="Resource pools">
	<wrx:Tree id="trResourcePools" runat="server" />
</wrx:GroupBox>
<wrx:Splitter id="Splitter1" runat="server" />
<wrx:GroupBox id="Groupbox2" runat="server" Text="Details">
	<wrx:UserControlContainer id="uccDetails" runat="server" />
</wrx:GroupBox>
