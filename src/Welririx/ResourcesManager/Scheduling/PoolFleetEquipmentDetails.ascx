<%@ Control Language="C#" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:GroupBox id="gbPool" runat="server" Text="Fleet pool">
	<wrx:EditBox id="ebPoolID" runat="server" Bind="PoolFleetEquipmentType.PoolID" Required="true" />
	<wrx:EditBox id="ebTypeCode" runat="server" Bind="PoolFleetEquipmentType.PoolType.Code" />
	<wrx:EditBox id="ebDescription" runat="server" Bind="PoolFleetEquipmentType.Description" />
</wrx:GroupBox>
<wrx:Grid id="gPoolFleetEquipments" runat="server" Bind="PoolFleetEquipmentType.PoolFleetEquipments" DataKey="Asset.AssetKey" AddRule="AddFleetEquipment">
	<wrx:GridColumn id="gcAssetKey" runat="server" Bind="Asset.AssetKey" Text="Key" />
	<wrx:GridColumn id="gcID" runat="server" Bind="Asset.ID" Text="Asset ID" />
	<wrx:GridColumn id="gcUnitDesc" runat="server" Bind="Asset.UnitDesc" Text="Description" />
	<wrx:GridColumn id="gcOrder" runat="server" Bind="OrderOfAssignment" Text="Order" />
</wrx:Grid>
