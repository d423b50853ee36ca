<%@ Control Language="C#" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:Grid id="gUsageGroups" runat="server" Bind="UsageGroupTypes" DataKey="UsageGroupKey">
	<wrx:GridColumn id="gcUsageGroupKey" runat="server" Bind="UsageGroupKey" Text="Key" />
	<wrx:GridColumn id="gcGroupID" runat="server" Bind="GroupID" Text="Group ID" />
	<wrx:GridColumn id="gcGroupType" runat="server" Bind="GroupType.Code" Text="Type Code" />
	<wrx:GridColumn id="gcDescription" runat="server" Bind="Description" Text="Description" />
</wrx:Grid>
