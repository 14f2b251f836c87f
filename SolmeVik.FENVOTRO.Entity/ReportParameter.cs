using SolmeVik.FENVOTRO.Entity;using System.ComponentModel;

namespace SolmeVik.FENVOTRO.Entity{public class ReportParameter:SolmeVik.FENVOTRO.Common.BaseEntity{public long ReportPkId{get;set;}public long ParameterPkId{get;set;}public short VisibleOrder{get;set;}public ReportParameter(){}}}
