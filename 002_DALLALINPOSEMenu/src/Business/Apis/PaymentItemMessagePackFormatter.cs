/*
 * Reads and writes IPaymentItem values in MessagePack by wrapping each concrete payment item in a
 * two-element array: its simple class name, then its own encoding. Serialize picks the tag with a
 * chain of type tests and hands the item to MessagePackSerializer as its concrete class.
 * Deserialize reads the tag back and switches on the same strings to pick the class to read. The
 * literal strings in the switch and the nameof values in Serialize must stay identical, because
 * the tag is the only thing that chooses the class on read.
 */
using MessagePack;
using MessagePack.Formatters;
using DALLALIN.POS.EMenu.Business.Services;
using DALLALIN.POS.EMenu.Models.Interfaces;
using System.Buffers;
using System.Text.Json;

namespace DALLALIN.POS.EMenu.Business.Apis
{
    /// <summary>
    /// Implements the formatter for the interface type only. The nested Serialize and Deserialize
    /// calls ask for the concrete classes, which this type does not implement, so those calls do
    /// not come back into this formatter.
    /// </summary>
    public class PaymentItemMessagePackFormatter : IMessagePackFormatter<IPaymentItem>
    {
        /// <summary>
        /// Expects either nil or the array written by Serialize, with its parts in this order: the
        /// array header, the class name string, then the item's payload.
        /// </summary>
        public IPaymentItem Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil is consumed here and stands for a null item, matching what Serialize writes for
            // null.
            if (reader.TryReadNil())
            {
                return null;
            }
            // The header has to be read off the stream before the tag can be reached. Serialize
            // writes a count of two in every non-null branch.
            var length = reader.ReadArrayHeader();
            // The tag is the simple class name, for example "CashPaymentItem", as produced by
            // nameof in Serialize.
            var typeName = reader.ReadString();
            // Each case reads the rest of the array as the named class, and leaves the reader just
            // past that item's payload so the caller can continue with the next value.
            switch (typeName)
            {
                case "CashPaymentItem":
                    // The same reader is passed by ref, so the concrete read starts right after
                    // the tag and its progress is kept on return.
                    return MessagePackSerializer.Deserialize<CashPaymentItem>(ref reader, options);
                case "MemberCardPaymentItem":
                    return MessagePackSerializer.Deserialize<MemberCardPaymentItem>(ref reader, options);
                case "BankCardPaymentItem":
                    return MessagePackSerializer.Deserialize<BankCardPaymentItem>(ref reader, options);
                case "ThirdCustomPaymentItem":
                    return MessagePackSerializer.Deserialize<ThirdCustomPaymentItem>(ref reader, options);
                case "MTTakeoutPaymentItem":
                    return MessagePackSerializer.Deserialize<MTTakeoutPaymentItem>(ref reader, options);
                case "ElmTakeoutPaymentItem":
                    return MessagePackSerializer.Deserialize<ElmTakeoutPaymentItem>(ref reader, options);
                case "DyTakeoutPaymentItem":
                    return MessagePackSerializer.Deserialize<DyTakeoutPaymentItem>(ref reader, options);
                case "WeMallTakeoutPaymentItem":
                    return MessagePackSerializer.Deserialize<WeMallTakeoutPaymentItem>(ref reader, options);
                case "OnlineBankPaymentItem":
                    return MessagePackSerializer.Deserialize<OnlineBankPaymentItem>(ref reader, options);
                case "CreditPaymentItem":
                    return MessagePackSerializer.Deserialize<CreditPaymentItem>(ref reader, options);
                case "FreePaymentItem":
                    return MessagePackSerializer.Deserialize<FreePaymentItem>(ref reader, options);
                case "VoucherPaymentItem":
                    return MessagePackSerializer.Deserialize<VoucherPaymentItem>(ref reader, options);
                case "SubscriptionPaymentItem":
                    return MessagePackSerializer.Deserialize<SubscriptionPaymentItem>(ref reader, options);
                case "AliPayPaymentItem":
                    return MessagePackSerializer.Deserialize<AliPayPaymentItem>(ref reader, options);
                case "WxPayPaymentItem":
                    return MessagePackSerializer.Deserialize<WxPayPaymentItem>(ref reader, options);
                case "UnionPayPaymentItem":
                    return MessagePackSerializer.Deserialize<UnionPayPaymentItem>(ref reader, options);
                case "GrouponPaymentItem":
                    return MessagePackSerializer.Deserialize<GrouponPaymentItem>(ref reader, options);
                default:
                    // An unrecognised tag stops the read with an exception rather than skipping
                    // the payload. A new payment class therefore needs a case here as well as a
                    // branch in Serialize.
                    throw new NotSupportedException($"Unknown type: {typeName}");
            }
        }

        /// <summary>
        /// Writes [tag, payload]. For example, a CashPaymentItem becomes a two-element array: the
        /// string CashPaymentItem, then the item encoded as CashPaymentItem. The type tests run top
        /// to bottom and the first match wins, so an object that is an instance of more than one
        /// listed class is written under the earliest matching tag.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, IPaymentItem value, MessagePackSerializerOptions options)
        {
            // A null item is written as nil, and a class not listed here throws, as Deserialize
            // does for an unknown tag, so the stream is never short one element.
            if (value == null)
            {
                writer.WriteNil();
            }
            else if (value is CashPaymentItem cash)
            {
                // The count of two covers the tag and the payload, in the order Deserialize reads
                // them.
                writer.WriteArrayHeader(2);
                // nameof follows the class name, while Deserialize compares against literal
                // strings. A rename must be mirrored in the switch, or the newly written tag will
                // hit its default case.
                writer.Write(nameof(CashPaymentItem));
                // The pattern variable has the concrete static type, so the serializer looks up
                // the concrete class's formatter and not this interface formatter.
                MessagePackSerializer.Serialize(ref writer, cash, options);
            }
            else if (value is MemberCardPaymentItem member)
            {
                writer.WriteArrayHeader(2);
                writer.Write(nameof(MemberCardPaymentItem));
                MessagePackSerializer.Serialize(ref writer, member, options);
            }
            else if (value is BankCardPaymentItem bank)
            {
                writer.WriteArrayHeader(2);
                writer.Write(nameof(BankCardPaymentItem));
                MessagePackSerializer.Serialize(ref writer, bank, options);
            }
            else if (value is ThirdCustomPaymentItem third)
            {
                writer.WriteArrayHeader(2);
                writer.Write(nameof(ThirdCustomPaymentItem));
                MessagePackSerializer.Serialize(ref writer, third, options);
            }
            else if (value is MTTakeoutPaymentItem mt)
            {
                writer.WriteArrayHeader(2);
                writer.Write(nameof(MTTakeoutPaymentItem));
                MessagePackSerializer.Serialize(ref writer, mt, options);
            }
            else if (value is ElmTakeoutPaymentItem elm)
            {
                writer.WriteArrayHeader(2);
                writer.Write(nameof(ElmTakeoutPaymentItem));
                MessagePackSerializer.Serialize(ref writer, elm, options);
            }
            else if (value is DyTakeoutPaymentItem dy)
            {
                writer.WriteArrayHeader(2);
                writer.Write(nameof(DyTakeoutPaymentItem));
                MessagePackSerializer.Serialize(ref writer, dy, options);
            }
            else if (value is WeMallTakeoutPaymentItem weMall)
            {
                writer.WriteArrayHeader(2);
                writer.Write(nameof(WeMallTakeoutPaymentItem));
                MessagePackSerializer.Serialize(ref writer, weMall, options);
            }
            else if (value is OnlineBankPaymentItem onlineBankPaymentItem)
            {
                writer.WriteArrayHeader(2);
                writer.Write(nameof(OnlineBankPaymentItem));
                MessagePackSerializer.Serialize(ref writer, onlineBankPaymentItem, options);
            }
            else if (value is CreditPaymentItem creditPaymentItem)
            {
                writer.WriteArrayHeader(2);
                writer.Write(nameof(CreditPaymentItem));
                MessagePackSerializer.Serialize(ref writer, creditPaymentItem, options);
            }
            else if (value is FreePaymentItem freePaymentItem)
            {
                writer.WriteArrayHeader(2);
                writer.Write(nameof(FreePaymentItem));
                MessagePackSerializer.Serialize(ref writer, freePaymentItem, options);
            }
            else if (value is VoucherPaymentItem voucherPaymentItem)
            {
                writer.WriteArrayHeader(2);
                writer.Write(nameof(VoucherPaymentItem));
                MessagePackSerializer.Serialize(ref writer, voucherPaymentItem, options);
            }
            else if (value is SubscriptionPaymentItem subscriptionPaymentItem)
            {
                writer.WriteArrayHeader(2);
                writer.Write(nameof(SubscriptionPaymentItem));
                MessagePackSerializer.Serialize(ref writer, subscriptionPaymentItem, options);
            }
            else if (value is AliPayPaymentItem aliPayPaymentItem)
            {
                writer.WriteArrayHeader(2);
                writer.Write(nameof(AliPayPaymentItem));
                MessagePackSerializer.Serialize(ref writer, aliPayPaymentItem, options);
            }
            else if (value is WxPayPaymentItem wxPayPaymentItem)
            {
                writer.WriteArrayHeader(2);
                writer.Write(nameof(WxPayPaymentItem));
                MessagePackSerializer.Serialize(ref writer, wxPayPaymentItem, options);
            }
            else if (value is UnionPayPaymentItem unionPayPaymentItem)
            {
                writer.WriteArrayHeader(2);
                writer.Write(nameof(UnionPayPaymentItem));
                MessagePackSerializer.Serialize(ref writer, unionPayPaymentItem, options);
            }
            else if (value is GrouponPaymentItem grouponPaymentItem)
            {
                writer.WriteArrayHeader(2);
                writer.Write(nameof(GrouponPaymentItem));
                MessagePackSerializer.Serialize(ref writer, grouponPaymentItem, options);
            }
            else
            {
                // Reached for any non-null item whose runtime class matches none of the tests
                // above. The message names that runtime class.
                throw new NotSupportedException($"Unknown type: {value.GetType().Name}");
            }
        }
    }


}
