/// <summary>
/// The kinds of packet ProtocolParser tells apart; anything it does not recognise is a
/// CommandPacket.
/// </summary>
internal enum PacketKind
{
    CommandPacket,
    CommandMainAnswer,
    CommandGetZone,
    CommandAnswer
}
