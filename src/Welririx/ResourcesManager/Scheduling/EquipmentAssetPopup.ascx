<%@ Control Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.EquipmentAssetPopup" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:SearchGridLayout id="AssetsPopup" runat="server">
	<wrx:GroupBox id="GroupBox1" runat="server" Text="Search assets">
		<wrx:EditBox id="ebID" runat="server" Bind="ID" />
		<wrx:EditBox id="ebDescription" runat="server" Bind="UnitDesc" />
		<wrx:UserControlContainer id="AddressUCC1" runat="server" />
	</wrx:GroupBox>
	<wrx:Grid id="gAssetPopup" runat="server" SearchTable="Asset" DataKey="AssetKey">
		<wrx:GridColumn id="gcAssetKey" runat="server" Bind="AssetKey" Text="Key" />
		<wrx:GridColumn id="gcID" runat="server" Bind="ID" Text="Asset ID" />
		<wrx:GridColumn id="gcUnitDesc" runat="server" Bind="UnitDesc" Text="Description" />
		<wrx:GridColumn id="gcAssetType" runat="server" Bind="AssetType" Text="Type" />
	</wrx:Grid>
</wrx:SearchGridLayout>
