// Common.DateTime is the ONVIF date-and-time pair that the prebuilt serializers name; in every
// file that imports both System and Ion.Services.Web.OnVif.Common, "DateTime" means System.DateTime.
global using DateTime = System.DateTime;
