/*
 * Decodes server message 15007: after the base fields come a type byte, Int32 x and y, then a
 * short-counted list of p_energy entries.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

public class m__fight__add_energy__s2c : ProtoBase {
  public byte type;
  public int x;
  public int y;
  public List<p_energy> energys = new List<p_energy>();

  public m__fight__add_energy__s2c( ) {
    m_ProtoId = 15007;
  }

  public override void read( ByteArray kByte ) {
    base.read( kByte );
    type = kByte.Readbyte( );
    x = kByte.ReadInt32( );
    y = kByte.ReadInt32( );
    Int16 count_energys = 0;     //能量块数组
    int i2 = 0;
    // A zero or negative count skips the loop, leaving energys unchanged.
    count_energys = kByte.Readshort( );
    i2 = 0;
    for ( ; i2 < count_energys; i2++ ) {
      p_energy t2 = new p_energy( );
      t2.read( kByte );
      energys.Add( t2 );
    }
  }
}
