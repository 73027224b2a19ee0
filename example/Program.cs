/*
 * Sends every text argument after the card IP to the card as one batch and prints the batch
 * outcome.
 */
using System;
using System.Collections.Generic;
using LEDDeviceServiceEx;

// Usage: dotnet run --project example -- <card IP> <text> [<text> ...]
List<LEDContentModel> items = new List<LEDContentModel>();
// Starting at 1 skips the IP, so UIDs start at 1.
for (int i = 1; i < args.Length; i++)
{
    items.Add(new LEDContentModel { MaterialContent = args[i], UID = i });
}

LEDProtocol protocol = new LEDProtocol();
protocol.LEDWriteDataComplete += (sender, isSuc) =>
    Console.WriteLine("{0}: {1} item(s) sent", isSuc ? "Batch sent" : "Batch failed", protocol.WriteStartIndex);
protocol.WriteLEDContent(args[0], items);
