<%@ Control Language="C#" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:GroupBox id="gbPool" runat="server" Text="Vehicle pool">
	<wrx:EditBox id="ebPoolID" runat="server" Bind="PoolVehicleType.PoolID" Required="true" />
	<wrx:EditBox id="ebTypeCode" runat="server" Bind="PoolVehicleType.PoolType.Code" />
	<wrx:EditBox id="ebDescription" runat="server" Bind="PoolVehicleType.Description" />
</wrx:GroupBox>
<wrx:Grid id="gPoolVehicles" runat="server" Bind="PoolVehicleType.PoolVehicles" DataKey="Asset.AssetKey" AddRule="AddVehicle">
	<wrx:GridColumn id="gcAssetKey" runat="server" Bind="Asset.AssetKey" Text="Key" />
	<wrx:GridColumn id="gcID" runat="server" Bind="Asset.ID" Text="Asset ID" />
	<wrx:GridColumn id="gcUnitDesc" runat="server" Bind="Asset.UnitDesc" Text="Description" />
	<wrx:GridColumn id="gcOrder" runat="server" Bind="OrderOfAssignment" Text="Order" />
</wrx:Grid>
