<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebForm___TestProject.ImageGenegator" %>
