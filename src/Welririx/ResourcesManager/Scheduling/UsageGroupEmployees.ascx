<%@ Control Language="C#" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:Grid id="gEmployees" runat="server" Bind="UsageGroupEmployees" DataKey="EmployeeID.EmployeeID" AddRule="AddEmployee">
	<wrx:GridColumn id="gcEmployeeID" runat="server" Bind="EmployeeID.EmployeeID" Text="Employee ID" />
	<wrx:GridColumn id="gcName" runat="server" Bind="EmployeeID.Name" Text="Name" />
	<wrx:GridColumn id="gcJobClass" runat="server" Bind="JobClass.Code" Text="Job Class" PopupRule="OnPopupJobClass" />
</wrx:Grid>
