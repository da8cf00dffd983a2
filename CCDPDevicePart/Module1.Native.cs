// The native parts of the device link's mixed-mode module that Module1 calls.
// Their code is native C++ and is not part of this source: the Win32 and C runtime functions are
// imported from their DLLs, the module's own native helpers and types are only declared.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void* @new(uint size, void* where);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void delete(void* p, uint size);
    [DllImport("msvcrt.dll")]
    internal static extern unsafe void free(int block);
    [DllImport("kernel32.dll")]
    internal static extern void Sleep(uint ms);
    [DllImport("ws2_32.dll")]
    internal static extern int WSACleanup();
    [DllImport("ws2_32.dll")]
    internal static extern int WSASetEvent(int hEvent);
    [DllImport("ws2_32.dll")]
    internal static extern int WSACloseEvent(int hEvent);
    [DllImport("ws2_32.dll")]
    internal static extern int closesocket(uint s);
    [DllImport("ws2_32.dll")]
    internal static extern unsafe uint inet_addr(sbyte* cp);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe int* fic(int* value);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe Resent_Receive_Data** fie(Resent_Receive_Data** value);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe Resent_Data_Packet** fig(Resent_Data_Packet** value);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe YHUDP2** fii(YHUDP2** value);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe std.zd* fhz(std.zd* value);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fmh(std.zc* al, YHUDP2** ptr);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe int fne(YHPing* self, uint destIp, PingReply* reply, uint timeout);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void cyd(YHLocker* locker);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void cye(YHLocker* locker);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fnw(YHTCP* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void foa(YHTCP* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe int fnz(YHTCP* self, sbyte* buffer, int size);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fnl(AtomicBoolean* self, bool flag);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe bool fnk(AtomicBoolean* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fnj(AtomicBoolean* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe int fno(AtomicInteger* self, int delta);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fnp(AtomicInteger* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fmr(YHNet* self, int a, int b);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe bool cyw(YHThread* self, int handle, int wait);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe bool cyv(YHThread* self, uint wait);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fom(YHTimer* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe bool fdc(std.yp* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fad(std.yp* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fot(std.yp* self, std.yp* right);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void czt(std.ext_string* self, std.ext_string* right);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe bool fpb(YHUDP* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe bool fpc(YHUDP* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fpg(YHUDP* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fpk(YHUDP* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe bool fpp(YHUDP2* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe bool fpq(YHUDP2* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fpu(YHUDP2* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fpz(YHUDP2* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern void hzc(int p);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe std._Container_base0* czj(std._Iterator_base0* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void czg(std._Container_base0* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void czi(std._Iterator_base0* self, std._Container_base0* container);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fst(s_t_field** ptr, uint count);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void dia(std.np* self, std.np* right);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void ftx(std.ado* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fui(std.ado* self, std.ado* right);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe uint ghb(Json.Value* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void cst(std._Iterator_base12* self, std._Container_base12* container);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fxm(Json.Reader.ErrorInfo** ptr, uint count);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fxn(Json.Value*** ptr, uint count);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fxo(Json.Value** ptr, uint count);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fxp(Json.Reader.ErrorInfo* ptr, uint count);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe std._Container_proxy* fxq(uint count, int a, bool b);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fxr(std._Container_proxy* ptr, uint count);
}

internal struct AtomicBoolean { }
internal struct AtomicInteger { }
internal struct JsonArray { }
internal struct PingReply { }
internal struct Resent_Data_Packet { }
internal struct Resent_Receive_Data { }
internal struct YHLocker { }
internal struct YHNet { }
internal struct YHNetEnv { }
internal struct YHPing { }
internal struct YHTCP { }
internal struct YHTechHandler { }
internal struct YHThread { }
internal struct YHTimer { }
internal struct YHUDP { }
internal struct YHUDP2 { }
internal struct s_t_field { }

namespace Json
{
    internal struct Value { }
    internal struct Reader
    {
        internal struct ErrorInfo { }
    }
}

namespace std
{
    internal struct _Container_base0 { }
    internal struct _Container_base12 { }
    internal struct _Container_proxy { }
    internal struct _Iterator_base0 { }
    internal struct _Iterator_base12 { }
    internal struct _One_then_variadic_args_t { }
    internal struct _Scalar_ptr_iterator_tag { }
    internal struct adn { }
    internal struct ado { }
    internal struct adp { }
    internal struct adq { }
    internal struct adr { }
    internal struct adv { }
    internal struct adw { }
    internal struct adx { }
    internal struct ady { }
    internal struct adz { }
    internal struct aea { }
    internal struct aeb { }
    internal struct aec { }
    internal struct aed { }
    internal struct aef { }
    internal struct aeg { }
    internal struct aek { }
    internal struct ael { }
    internal struct aem { }
    internal struct aen { }
    internal struct aep { }
    internal struct ext_string { }
    internal struct mh { }
    internal struct nk { }
    internal struct nl { }
    internal struct nm { }
    internal struct nn { }
    internal struct no { }
    internal struct np { }
    internal struct nq { }
    internal struct nr { }
    internal struct xf { }
    internal struct xn { }
    internal struct yp { }
    internal struct yy { }
    internal struct za { }
    internal struct zb { }
    internal struct zc { }
    internal struct zd { }
}
