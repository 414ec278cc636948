<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl" %>
<ul><li>Home</li></ul>
