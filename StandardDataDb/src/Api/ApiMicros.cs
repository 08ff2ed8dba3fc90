using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;

namespace StandardDataDb.Api
{
    /// <summary>
    /// Client of the hotel system's outlet charge posting interface (the host and port come from the
    /// settings MicrosAddress / MicrosPort). The hotel system's message protocol is not part of this
    /// product: the posting is sent as one line of its fields over TCP and the reply line is returned
    /// as text; with no hotel system reachable the send fails and the caller's error path runs.
    /// </summary>
    public static class ApiMicros
    {
        public enum MessageType { Authorised }

        public class ChargePostingRequestMessage
        {
            public MessageType MessageType { get; set; }
            public bool IsRetransmition { get; set; }
            public string AccountId { get; set; }
            public string ExpirationDate { get; set; }
            public string SelectionFieldInformation { get; set; }
            public int? SelectionFieldNumber { get; set; }
            public int TransactionEmployeeNumber { get; set; }
            public int CheckOrderEmployeeNumber { get; set; }
            public int StoreRevCenterNumber { get; set; }
            public int? ServingPeriodCashierShiftNumber { get; set; }
            public int CheckOrderNumber { get; set; }
            public int TransactionNumber { get; set; }
            public int? NumberOfGuests { get; set; }
            public int CurrentPaymentNumber { get; set; }
            public decimal CurrentPaymentAmount { get; set; }
            public decimal SalesTotal1 { get; set; }
            public decimal SalesTotal2 { get; set; }
            public decimal SalesTotal3 { get; set; }
            public decimal SalesTotal4 { get; set; }
            public decimal DiscountTotal { get; set; }
            public decimal ServiceChargeTotalKbd { get; set; }
            public decimal ServiceChargeTotalAuto { get; set; }
            public decimal TaxTotal1 { get; set; }
            public decimal TaxTotal2 { get; set; }
            public decimal TaxTotal3 { get; set; }
            public decimal TaxTotal4 { get; set; }
            public decimal PreviousPaymentTotal { get; set; }
        }

        public class HmsPostingResponse
        {
            public List<string> ProtocolExchange { get; } = new List<string>();
            public bool IsCommandSuccessful { get; set; }
        }

        /// <summary>
        /// Sends the posting and waits for the reply line. The RR's tag is the HmsPostingResponse with
        /// both lines of the exchange; a connection or read failure comes back as an error RR.
        /// </summary>
        public static RR SendOutletChargePostingRequestMessage(string address, int port, ChargePostingRequestMessage posting, IProgress<string> progress)
        {
            try
            {
                progress?.Report($"Connecting to {address}:{port}...");
                using (TcpClient tcp = new TcpClient(address, port))
                {
                    NetworkStream tcpStream = tcp.GetStream();
                    string msg = posting.SerializeToJsonNone(Newtonsoft.Json.NullValueHandling.Ignore, false);
                    TraceHelper.Info($"Micros: Posting {address}:{port}: {msg}", typeof(ApiMicros));
                    byte[] bs = Encoding.ASCII.GetBytes(msg + "\n");
                    tcpStream.Write(bs, 0, bs.Length);

                    progress?.Report("Waiting for answer...");
                    byte[] readBuffer = new byte[1024 * 64];
                    int readCount = tcpStream.Read(readBuffer, 0, readBuffer.Length);
                    string result = Encoding.ASCII.GetString(readBuffer, 0, readCount);
                    TraceHelper.Info($"Micros: Answer {address}:{port}: {result}", typeof(ApiMicros));
                    HmsPostingResponse response = new HmsPostingResponse() { IsCommandSuccessful = readCount > 0 };
                    response.ProtocolExchange.Add(msg);
                    response.ProtocolExchange.Add(result);
                    return new RR(result, readCount == 0, response);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiMicros), false, false);
                return new RR(ex);
            }
        }
    }
}
