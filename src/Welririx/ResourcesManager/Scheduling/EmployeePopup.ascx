<%@ Control Language="C#" Inherits="Welririx.ResourcesManager.Scheduling.EmployeePopup" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:SearchGridLayout id="EmployeesPopup" runat="server">
	<wrx:GroupBox id="GroupBox1" runat="server" Text="Search employees">
		<wrx:EditBox id="ebID" runat="server" Bind="EmployeeID" />
		<wrx:EditBox id="ebDescription" runat="server" Bind="FirstName,MiddleName,LastName" />
		<wrx:EditBox id="EditBox1" runat="server" />
	</wrx:GroupBox>
	<wrx:Grid id="gEmployeePopup" runat="server" SearchTable="Employee" DataKey="EmployeeID">
		<wrx:GridColumn id="gcEmployeeID" runat="server" Bind="EmployeeID" Text="Employee ID" />
		<wrx:GridColumn id="gcFirstName" runat="server" Bind="FirstName" Text="First Name" />
		<wrx:GridColumn id="gcLastName" runat="server" Bind="LastName" Text="Last Name" />
	</wrx:Grid>
</wrx:SearchGridLayout>
