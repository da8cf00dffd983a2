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
    internal static extern unsafe int* Forward(int* value);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe Resent_Receive_Data** Forward(Resent_Receive_Data** value);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe Resent_Data_Packet** Forward(Resent_Data_Packet** value);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe YHUDP2** Forward(YHUDP2** value);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe std.zd* Forward(std.zd* value);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void DestroyUdpValueCore(std.UdpAllocator* al, YHUDP2** ptr);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe int PingCore(YHPing* self, uint destIp, PingReply* reply, uint timeout);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void InitLocker(YHLocker* locker);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void DestroyLocker(YHLocker* locker);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void RunTcpThread(YHTCP* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void foa(YHTCP* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe int SendTcpCore(YHTCP* self, sbyte* buffer, int size);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void SetAtomicBoolean(AtomicBoolean* self, bool flag);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe bool GetAtomicBoolean(AtomicBoolean* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void ResetAtomicBoolean(AtomicBoolean* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe int AddAtomicInteger(AtomicInteger* self, int delta);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void ResetAtomicInteger(AtomicInteger* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fmr(YHNet* self, int a, int b);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe bool cyw(YHThread* self, int handle, int wait);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe bool cyv(YHThread* self, uint wait);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void OnTimer(YHTimer* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe bool IsSet(std.yp* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void InitInner(std.yp* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void AssignInner(std.yp* self, std.yp* right);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void AssignString(std.ext_string* self, std.ext_string* right);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe bool OpenUdp(YHUDP* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe bool OpenUdpP2P(YHUDP* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void RunUdpThread(YHUDP* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fpk(YHUDP* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe bool OpenUdp2(YHUDP2* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe bool OpenUdp2P2P(YHUDP2* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void RunUdp2Thread(YHUDP2* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void fpz(YHUDP2* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern void ReleasePointer(int p);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe std._Container_base0* GetIteratorContainer(std._Iterator_base0* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void OrphanContainerIterators(std._Container_base0* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void AdoptIterator(std._Iterator_base0* self, std._Container_base0* container);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void Deallocate(s_t_field** ptr, uint count);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void CopyFieldAllocatorBase(std.np* self, std.np* right);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void DestroyValueDequeCore(std.ado* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void AssignValueDequeCore(std.ado* self, std.ado* right);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe uint JsonValueSize(Json.Value* self);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void AdoptIterator(std._Iterator_base12* self, std._Container_base12* container);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void Deallocate(Json.Reader.ErrorInfo** ptr, uint count);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void Deallocate(Json.Value*** ptr, uint count);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void Deallocate(Json.Value** ptr, uint count);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void Deallocate(Json.Reader.ErrorInfo* ptr, uint count);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe std._Container_proxy* Allocate(uint count, int a, bool b);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void Deallocate(std._Container_proxy* ptr, uint count);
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
    internal struct DataPacketAllocator { }
    internal struct ext_string { }
    internal struct IntAllocator { }
    internal struct nk { }
    internal struct nl { }
    internal struct nm { }
    internal struct nn { }
    internal struct no { }
    internal struct np { }
    internal struct nq { }
    internal struct nr { }
    internal struct ReceiveDataAllocator { }
    internal struct TimerPairAllocator { }
    internal struct UdpAllocator { }
    internal struct xf { }
    internal struct xn { }
    internal struct yp { }
    internal struct zd { }
}
