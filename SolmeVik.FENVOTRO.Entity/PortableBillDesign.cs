/*
 * Holds one element of a bill layout as plain settable properties (text styling, QR size, image
 * bytes, field binding and ordering), linked to its parent design through BillDesignPkId.
 */
namespace SolmeVik.FENVOTRO.Entity{
/// <summary>
/// The Is-prefixed flags are strings rather than booleans, so their accepted values are not checked
/// here.
/// </summary>
public class PortableBillDesign:SolmeVik.FENVOTRO.Common.BaseAuditableEntity, SolmeVik.FENVOTRO.Common.Interfaces.IStatusable{public string IsQrCode{get;set;}public string IsBold{get;set;}public int FontSize{get;set;}public string IsList{get;set;}public int Length{get;set;}
public string Alignment{get;set;}public int QrSize{get;set;}public string PadChar{get;set;}public int FieldViewOrder{get;set;}public string FieldValue{get;set;}public string FieldName{get;set;}public string FieldModel{get;set;}public int ViewOrder{get;set;}public long BillDesignPkId{get;set;}
public string Format{get;set;}public byte[] Image{get;set;}public string VisibleCheckFieldName{get;set;}public string Status{get;set;}public PortableBillDesign(){}}}
