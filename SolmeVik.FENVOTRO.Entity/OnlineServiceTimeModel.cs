using SolmeVik.FENVOTRO.Entity;using System.ComponentModel;

namespace SolmeVik.FENVOTRO.Entity{public class OnlineServiceTimeModel{public int Count{get;set;}public int WaitingMinute{get;set;}public string WarningMessage{get;set;}public string SupportMessage{get;set;}public string CustomerName{get;set;}public string RegistryNumber{get;set;}public string ServiceType{get;set;}public string ServiceTypeName{get;set;}public int TotalServiceCount{get;set;}public int AfterServiceMinute{get;set;}public int BeforeServiceCount{get;set;}public OnlineServiceTimeModel(){}}}
