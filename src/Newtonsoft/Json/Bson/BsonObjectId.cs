/*
 * Wraps a BSON ObjectId and rejects a null array or any length other than 12.
 */
using System;
using Newtonsoft.Json.Utilities;

namespace Newtonsoft.Json.Bson
{
    public class BsonObjectId
    {
        public byte[] Value { get; private set; }

        public BsonObjectId(byte[] value)
        {
            ValidationUtils.ArgumentNotNull(value, "value");

            if (value.Length != 12)
                throw new Exception("An ObjectId must be 12 bytes");

            // Keeps the caller's array itself, not a copy, so later changes to it show in Value.
            Value = value;
        }
    }
}
