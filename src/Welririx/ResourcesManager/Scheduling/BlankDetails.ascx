<%@ Control Language="C#" %>
<%@ Register TagPrefix="wrx" Namespace="Welririx.UI.Web.Controls" %>
<wrx:Label id="lbBlank" runat="server" Text="Select a kind of pool or a pool." />
