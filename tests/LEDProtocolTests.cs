/*
 * Checks how LEDProtocol writes a batch of content items to a card at 127.0.0.1. A loopback UDP
 * socket or TCP listener plays the card and reads each item as one comma-separated, newline-ended
 * line. Each test subscribes a handler that records every completion flag, so the list shows how
 * often the completion event fired and with what result. The cases cover send order, TCP delivery,
 * stopping at a refused item, resuming from WriteStartIndex, an empty list and a removed handler.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace LEDDeviceServiceEx.Tests
{
    /// <summary>
    /// Each test plays the card on 127.0.0.1 at the stand-in's port, so they share one class and run in turn.
    /// </summary>
    public class LEDProtocolTests
    {
        /// <summary>
        /// Both the UDP socket and the TCP listener bind this port, where the tests expect
        /// LEDProtocol's sends to arrive.
        /// </summary>
        private const int Port = 5005;

        private static UdpClient UdpCard()
        {
            UdpClient card = new UdpClient(new IPEndPoint(IPAddress.Loopback, Port));
            // With a five-second timeout, Receive throws instead of hanging when no datagram
            // comes.
            card.Client.ReceiveTimeout = 5000;
            return card;
        }

        private static string Receive(UdpClient card)
        {
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            return Encoding.UTF8.GetString(card.Receive(ref from));
        }

        private static List<bool> Write(LEDProtocol protocol, List<LEDContentModel> items, bool isOffPowerSave = false)
        {
            List<bool> results = new List<bool>();
            // The handler is added before the write, and the assertions expect the event to have
            // fired by the time WriteLEDContent returns.
            protocol.LEDWriteDataComplete += (sender, isSuc) => results.Add(isSuc);
            protocol.WriteLEDContent("127.0.0.1", items, isOffPowerSave);
            return results;
        }

        [Fact]
        public void BatchOverUdpSendsEachItemInOrder()
        {
            using UdpClient card = UdpCard();
            LEDContentModel changed = new LEDContentModel
            {
                MaterialContent = "第二行", UID = 7, AreaWidth = 64, AreaHeight = 32, LEDColor = 1, ShowType = 3,
                MoveSpeed = 4, StopTime = 10, FontColor = 2, FontStyle = 0, FontSize = 3, UpdateStyle = 1
            };
            LEDProtocol protocol = new LEDProtocol();

            List<bool> results = Write(protocol, new List<LEDContentModel> { new LEDContentModel { MaterialContent = "first" }, changed }, true);

            // The first item keeps every default field, and isOffPowerSave true shows as 1 in the
            // second-last field of both lines.
            Assert.Equal("1,112,26,0,0,9,1,255,1,1,2,2,1,first\n", Receive(card));
            Assert.Equal("1,64,32,7,1,3,4,10,2,0,3,1,1,第二行\n", Receive(card));
            // One true for two items: the event fires once per batch, not once per item.
            Assert.Equal(new[] { true }, results);
            Assert.Equal(2, protocol.WriteStartIndex);
        }

        [Fact]
        public void TcpItemReachesTheCardAsOneLine()
        {
            using TcpListener card = new TcpListener(IPAddress.Loopback, Port);
            card.Start();

            List<bool> results = Write(new LEDProtocol(), new List<LEDContentModel> { new LEDContentModel { MaterialContent = "tcp", UID = 3, NetProtocol = 2 } });

            // The write completes before the connection is accepted, and ReadToEnd ends only when
            // the sender closes its side.
            Assert.Equal(new[] { true }, results);
            using TcpClient client = card.AcceptTcpClient();
            Assert.Equal("2,112,26,3,0,9,1,255,1,1,2,2,0,tcp\n", new StreamReader(client.GetStream(), Encoding.UTF8).ReadToEnd());
        }

        [Fact]
        public void RefusedSendStopsTheBatch()
        {
            using UdpClient card = UdpCard();
            LEDProtocol protocol = new LEDProtocol();
            List<LEDContentModel> items = new List<LEDContentModel>
            {
                new LEDContentModel { MaterialContent = "sent", UID = 1 },
                new LEDContentModel { MaterialContent = "refused", UID = 2, NetProtocol = 2 }
            };

            List<bool> results = Write(protocol, items);

            Assert.Equal("1,112,26,1,0,9,1,255,1,1,2,2,0,sent\n", Receive(card));
            // No TCP listener is up, so the second item's connection fails, the event reports
            // false once and WriteStartIndex stays on the refused item.
            Assert.Equal(new[] { false }, results);
            Assert.Equal(1, protocol.WriteStartIndex);

            // The same instance takes the next call and goes on from the refused item.
            items[1].NetProtocol = 1;
            protocol.WriteLEDContent("127.0.0.1", items);

            Assert.Equal("1,112,26,2,0,9,1,255,1,1,2,2,0,refused\n", Receive(card));
            // The earlier false stays in the list because the handler added by Write is still
            // subscribed, and the second call sends only item 1.
            Assert.Equal(new[] { false, true }, results);
        }

        [Fact]
        public void ResumesFromWriteStartIndexAndEmptyListCompletes()
        {
            using UdpClient card = UdpCard();
            List<LEDContentModel> items = new List<LEDContentModel>
            {
                new LEDContentModel { MaterialContent = "done before", UID = 1 },
                new LEDContentModel { MaterialContent = "resumed", UID = 2 }
            };

            List<bool> resumed = Write(new LEDProtocol { WriteStartIndex = 1 }, items);
            List<bool> empty = Write(new LEDProtocol(), new List<LEDContentModel>());

            Assert.Equal("1,112,26,2,0,9,1,255,1,1,2,2,0,resumed\n", Receive(card));
            // Zero bytes left shows the item before index 1 was skipped and the empty list sent
            // nothing, yet still reported true.
            Assert.Equal(0, card.Available);
            Assert.Equal(new[] { true }, resumed);
            Assert.Equal(new[] { true }, empty);
        }

        [Fact]
        public void RemovedHandlerIsNotCalled()
        {
            LEDProtocol protocol = new LEDProtocol();
            int removedCalls = 0;
            LEDProtocol.LEDRespondHandler removed = (sender, isSuc) => removedCalls++;
            protocol.LEDWriteDataComplete += removed;
            protocol.LEDWriteDataComplete -= removed;

            // Write adds its own handler, so results shows the event still fires after the other
            // handler is removed.
            List<bool> results = Write(protocol, new List<LEDContentModel> { new LEDContentModel { MaterialContent = "one" } });

            Assert.Equal(new[] { true }, results);
            Assert.Equal(0, removedCalls);
        }
    }
}
