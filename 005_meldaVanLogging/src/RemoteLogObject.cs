/*
 * Holds one log entry, serialized as a MessagePack array. Client and server must keep these key
 * indices in the same order.
 */
using System;
using MessagePack;

namespace meldaVan.Logging
{
    [MessagePackObject]
    public class RemoteLogObject
    {
        [Key(0)]
        public string Type { get; set; }
        [Key(1)]
        public string Program { get; set; }
        [Key(2)]
        public string Message { get; set; }
        
        public byte[] ToMsgPack() => MessagePackSerializer.Serialize(this);
    }
}
