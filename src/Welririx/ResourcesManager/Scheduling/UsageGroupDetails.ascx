<%@ Control Language="C#" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:GroupBox id="gbGroup" runat="server" Text="Usage group">
	<wrx:EditBox id="ebGroupID" runat="server" Bind="UsageGroupType.GroupID" Required="true" />
	<wrx:EditBox id="ebGroupType" runat="server" Bind="UsageGroupType.GroupType.Code" />
	<wrx:EditBox id="ebDescription" runat="server" Bind="UsageGroupType.Description" />
</wrx:GroupBox>
