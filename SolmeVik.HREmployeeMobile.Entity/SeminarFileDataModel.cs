/*
 * Two file payloads for a seminar, a certificate and a seminar file, each held as a name with raw
 * bytes.
 */
using System;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class SeminarFileDataModel {
        public String CertificateName { get; set; }
        public Byte[] CertificateData { get; set; }
        public String SeminarFileName { get; set; }
        public byte[] SeminarFileData { get; set; }
    }
}
