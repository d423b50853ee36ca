<%@ Control Language="C#" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:Grid id="gPlantEquipments" runat="server" Bind="UsageGroupPlantEquipments" DataKey="Asset.AssetKey" AddRule="AddPlantEquipment">
	<wrx:GridColumn id="gcAssetKey" runat="server" Bind="Asset.AssetKey" Text="Key" />
	<wrx:GridColumn id="gcID" runat="server" Bind="Asset.ID" Text="Asset ID" />
	<wrx:GridColumn id="gcUnitDesc" runat="server" Bind="Asset.UnitDesc" Text="Description" />
</wrx:Grid>
