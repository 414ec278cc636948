<%@ Page Language="C#" Inherits="RenneDor.Ezsocio.Core.Web.BaseViewPage" %>
<%@ Import Namespace="RenneDor.Ezsocio.Core.Web" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <p><%= Html.Resource("Welcome", "visitor") %></p>
    <p><%= ViewUtils.GetVirtualPath(Html) %></p>
</asp:Content>
