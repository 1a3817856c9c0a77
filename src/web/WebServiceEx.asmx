<%@ WebService Language="C#" Class="ralmevik.mes.web.service.WebServiceEx" %>
