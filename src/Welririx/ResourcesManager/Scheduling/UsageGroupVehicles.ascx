<%@ Control Language="C#" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:Grid id="gVehicles" runat="server" Bind="UsageGroupVehicles" DataKey="Asset.AssetKey" AddRule="AddVehicle">
	<wrx:GridColumn id="gcAssetKey" runat="server" Bind="Asset.AssetKey" Text="Key" />
	<wrx:GridColumn id="gcID" runat="server" Bind="Asset.ID" Text="Asset ID" />
	<wrx:GridColumn id="gcUnitDesc" runat="server" Bind="Asset.UnitDesc" Text="Description" />
</wrx:Grid>
