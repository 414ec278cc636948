<%@ Application Language="C#" Inherits="ExampleSite.MvcApplication" %>
