// Stands in for the Com.Syncfusion.Sfdatagrid namespace of the data grid's Java binding (a paid package that is not
// served): the code imports it but calls nothing in it.
namespace Com.Syncfusion.Sfdatagrid
{
    static class NamespaceMarker { }
}
