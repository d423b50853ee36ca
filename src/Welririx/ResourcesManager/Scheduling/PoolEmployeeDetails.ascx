<%@ Control Language="C#" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:GroupBox id="gbPool" runat="server" Text="Employee pool">
	<wrx:EditBox id="ebPoolID" runat="server" Bind="PoolEmployeeType.PoolID" Required="true" />
	<wrx:EditBox id="ebTypeCode" runat="server" Bind="PoolEmployeeType.PoolType.Code" />
	<wrx:EditBox id="ebDescription" runat="server" Bind="PoolEmployeeType.Description" />
</wrx:GroupBox>
<wrx:Grid id="gPoolEmployees" runat="server" Bind="PoolEmployeeType.PoolEmployees" DataKey="Employee.EmployeeID" AddRule="AddEmployee">
	<wrx:GridColumn id="gcEmployeeID" runat="server" Bind="Employee.EmployeeID" Text="Employee ID" />
	<wrx:GridColumn id="gcName" runat="server" Bind="Employee.Name" Text="Name" />
	<wrx:GridColumn id="gcOrder" runat="server" Bind="OrderOfAssignment" Text="Order" />
</wrx:Grid>
