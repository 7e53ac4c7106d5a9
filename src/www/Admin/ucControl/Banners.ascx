<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Banners.ascx.cs" Inherits="www.Admin.ucControl.Banners" %>
<div id="banner"><h1>Relax</h1></div>
