<%@ Control Language="C#" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:Grid id="gPoolFleetEquipmentTypes" runat="server" Bind="PoolFleetEquipmentTypes" DataKey="PoolTypeKey">
	<wrx:GridColumn id="gcPoolTypeKey" runat="server" Bind="PoolTypeKey" Text="Key" />
	<wrx:GridColumn id="gcPoolID" runat="server" Bind="PoolID" Text="Pool ID" />
	<wrx:GridColumn id="gcCode" runat="server" Bind="PoolType.Code" Text="Type Code" />
	<wrx:GridColumn id="gcDescription" runat="server" Bind="Description" Text="Description" />
</wrx:Grid>
