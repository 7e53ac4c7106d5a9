<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Footers.ascx.cs" Inherits="www.Admin.ucControl.Footers" %>
<div id="footer">Relax</div>
