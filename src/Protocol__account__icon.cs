/*
 * Handles the account icon messages: reply 10012 reads an icon string after the base fields, and
 * request 10011 writes the base fields, its id, then the icon.
 */
using System.Net.Sockets;

public class m__account__icon__s2c : ProtoBase {
  public string icon;

  public m__account__icon__s2c( ) {
    m_ProtoId = 10012;
  }

  public override void read( ByteArray kByte ) {
    base.read( kByte );
    icon = kByte.Readstring( );
  }
}
public class m__account__set_icon__c2s : ProtoBase {
  public string icon;

  public m__account__set_icon__c2s( ) {
    m_ProtoId = 10011;
  }

  public override void write( ByteArray kByte ) {
    base.write( kByte );
    // The id goes between the base fields and the icon string.
    kByte.WriteInt32( m_ProtoId );
    kByte.Writestring( icon );
  }
}
