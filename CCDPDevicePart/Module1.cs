/*
 * Helpers that work on native structures by fixed byte offsets. They build values into memory
 * obtained from @new, shut down ping, TCP and UDP objects, and compute an ICMP-style checksum.
 * They also run a periodic timer loop, parse dotted IP text, and keep internal helpers for a
 * vector of s_t_field pointers and two deques. Close and reopen methods share flag, handle and
 * socket fields with the create methods. They put a marker value back after each release, so a
 * second close skips work already done. Every (int) pointer cast and fixed offset assumes 4-byte
 * pointers, as in a 32-bit process.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// The four Construct methods pass value through Forward and give it to the matching Place
    /// method, which does the allocation and copy.
    /// </summary>
    internal static unsafe void ConstructIntValue(std.IntAllocator* _Al, int* _Ptr, int* value)
    {
        PlaceInt(_Al, _Ptr, Forward(value));
    }

    internal static unsafe void ConstructReceiveDataValue(std.ReceiveDataAllocator* _Al, Resent_Receive_Data** _Ptr, Resent_Receive_Data** value)
    {
        PlaceReceiveData(_Al, _Ptr, Forward(value));
    }

    internal static unsafe void ConstructDataPacketValue(std.DataPacketAllocator* _Al, Resent_Data_Packet** _Ptr, Resent_Data_Packet** value)
    {
        PlaceDataPacket(_Al, _Ptr, Forward(value));
    }

    internal static unsafe void ConstructUdpValue(std.UdpAllocator* _Al, YHUDP2** _Ptr, YHUDP2** value)
    {
        PlaceUdp(_Al, _Ptr, Forward(value));
    }

    internal static unsafe void DestroyUdpValue(std.UdpAllocator* _Al, YHUDP2** _Ptr)
    {
        DestroyUdpValueCore(_Al, _Ptr);
    }

    internal static unsafe void ConstructTimerPair(std.TimerPairAllocator* self, std.xn* _Ptr, std.zd* value)
    {
        std.xn* memory = (std.xn*) @new(8, _Ptr);
        std.xn* created;
        if (memory != null)
        {
            created = InitTimerPair(memory, Forward(value));
        }
        else
        {
            created = null;
        }
    }

    internal static unsafe void PlaceInt(std.IntAllocator* self, int* _Ptr, int* value)
    {
        int* memory = (int*) @new(4, _Ptr);
        int* created;
        if (memory != null)
        {
            *memory = *Forward(value);
            created = memory;
        }
        else
        {
            created = null;
        }
    }

    /// <summary>
    /// Copies the pointer value as a raw 4-byte int. This method, PlaceDataPacket and PlaceUdp all
    /// depend on pointers being 4 bytes wide.
    /// </summary>
    internal static unsafe void PlaceReceiveData(std.ReceiveDataAllocator* self, Resent_Receive_Data** _Ptr, Resent_Receive_Data** value)
    {
        Resent_Receive_Data** memory = (Resent_Receive_Data**) @new(4, _Ptr);
        Resent_Receive_Data** created;
        if (memory != null)
        {
            *(int*) memory = *(int*) Forward(value);
            created = memory;
        }
        else
        {
            created = null;
        }
    }

    internal static unsafe void PlaceDataPacket(std.DataPacketAllocator* self, Resent_Data_Packet** _Ptr, Resent_Data_Packet** value)
    {
        Resent_Data_Packet** memory = (Resent_Data_Packet**) @new(4, _Ptr);
        Resent_Data_Packet** created;
        if (memory != null)
        {
            *(int*) memory = *(int*) Forward(value);
            created = memory;
        }
        else
        {
            created = null;
        }
    }

    internal static unsafe void PlaceUdp(std.UdpAllocator* self, YHUDP2** _Ptr, YHUDP2** value)
    {
        YHUDP2** memory = (YHUDP2**) @new(4, _Ptr);
        YHUDP2** created;
        if (memory != null)
        {
            *(int*) memory = *(int*) Forward(value);
            created = memory;
        }
        else
        {
            created = null;
        }
    }

    /// <summary>
    /// Fills an 8-byte pair in field order: the int at offset 0 of _Right goes to offset 0, then
    /// the 4-byte timer pointer at offset 4 goes to offset 4. Returns self as the constructed
    /// object.
    /// </summary>
    internal static unsafe std.xn* InitTimerPair(std.xn* self, std.zd* _Right)
    {
        *(int*) self     = *ForwardInt((int*) _Right);
        *(int*) ((int) self + 4) = *(int*) ForwardTimer((YHTimer**) ((int) _Right + 4));
        return self;
    }

    internal static unsafe int* ForwardInt(int* _Arg)
    {
        return _Arg;
    }

    internal static unsafe YHTimer** ForwardTimer(YHTimer** _Arg)
    {
        return _Arg;
    }

    internal static unsafe YHNetEnv* InitNetEnv(YHNetEnv* self)
    {
        return self;
    }

    internal static unsafe void DestroyNetEnv(YHNetEnv* self)
    {
    }

    /// <summary>
    /// WSACleanup undoes one successful WSAStartup, so call it only after no socket in this module
    /// is still in use.
    /// </summary>
    internal static void CleanupNetwork()
    {
        WSACleanup();
    }

    internal static unsafe void DestroyPing(YHPing* self)
    {
    }

    /// <summary>
    /// Clears the int at 96, then releases three native resources, each guarded by its empty
    /// marker. The event at 84 and the socket at 80 use -1 as the marker, and the buffer at 92 uses
    /// 0. Each field is reset to its marker after release, so calling ClosePing again skips it.
    /// </summary>
    internal static unsafe void ClosePing(YHPing* self)
    {
        *(int*) ((int) self + 96) = 0;
        if (*(int*) ((int) self + 84) != -1)
        {
            // The event is set, set again after a 10 ms Sleep, and only then closed. This leaves
            // it signalled for any thread waiting on it before the handle goes away.
            WSASetEvent(*(int*) ((int) self + 84));
            Sleep(10);
            WSASetEvent(*(int*) ((int) self + 84));
            WSACloseEvent(*(int*) ((int) self + 84));
            *(int*) ((int) self + 84) = -1;
        }
        if (*(int*) ((int) self + 80) != -1)
        {
            // closesocket takes the handle as an unsigned value, so the stored int is cast to uint
            // before the call.
            closesocket((uint) *(int*) ((int) self + 80));
            *(int*) ((int) self + 80) = -1;
        }
        if (*(int*) ((int) self + 92) != 0)
        {
            free(*(int*) ((int) self + 92));
            *(int*) ((int) self + 92) = 0;
        }
    }

    internal static unsafe int Ping(YHPing* self, uint dwDestIP, PingReply* pPingReply, uint dwTimeout)
    {
        return PingCore(self, dwDestIP, pPingReply, dwTimeout);
    }

    /// <summary>
    /// A null szDestIP returns 0 without calling PingCore. Otherwise inet_addr turns the dotted
    /// text into the uint address that the other overload's core takes.
    /// </summary>
    internal static unsafe int Ping(YHPing* self, sbyte* szDestIP, PingReply* pPingReply, uint dwTimeout)
    {
        int result;
        if (!(null == szDestIP))
        {
            result = PingCore(self, inet_addr(szDestIP), pPingReply, dwTimeout);
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Adds nSize bytes as 16-bit words into a 32-bit sum, folds the carries back into the low 16
    /// bits and returns the inverted result. self is never read.
    /// </summary>
    internal static unsafe ushort Checksum(YHPing* self, ushort* pBuffer, int nSize)
    {
        uint   sum = 0;
        while (nSize > 1)
        {
            sum = sum + *pBuffer;
            pBuffer = pBuffer + 1;
            nSize   = nSize - 2;
        }
        // With an odd nSize, the last byte is added on its own as an unsigned byte value. For
        // example, nSize 3 adds one word and then that single byte.
        if (nSize != 0)
        {
            sum = sum + *(byte*) pBuffer;
        }
        // Two folds are needed because the first can carry again. A sum of 0x1FFFF folds to 0x1 +
        // 0xFFFF = 0x10000, the second fold gives 0x10001, and its inverse cut to 16 bits is
        // 0xFFFE.
        sum             = (sum >> 16) + (sum & 65535);
        sum             = sum + (sum >> 16);
        return (ushort) ~sum;
    }

    /// <summary>
    /// The boolean sits in the first byte and its locker at offset 4. The byte is set to 0 (false)
    /// before the locker is initialized. DestroyAtomicBoolean releases only the locker.
    /// </summary>
    internal static unsafe AtomicBoolean* InitAtomicBoolean(AtomicBoolean* self)
    {
        *(sbyte*) self = 0;
        InitLocker((YHLocker*) ((int) self + 4));
        return self;
    }

    internal static unsafe void DestroyAtomicBoolean(AtomicBoolean* self)
    {
        DestroyLocker((YHLocker*) ((int) self + 4));
    }

    /// <summary>
    /// Same layout as AtomicBoolean, with a 4-byte int counter at offset 0 that starts at 0 and a
    /// locker at offset 4.
    /// </summary>
    internal static unsafe AtomicInteger* InitAtomicInteger(AtomicInteger* self)
    {
        *(int*) self = 0;
        InitLocker((YHLocker*) ((int) self + 4));
        return self;
    }

    internal static unsafe void DestroyAtomicInteger(AtomicInteger* self)
    {
        DestroyLocker((YHLocker*) ((int) self + 4));
    }

    internal static unsafe void DestroyTcp(YHTCP* self)
    {
    }

    /// <summary>
    /// Thread entry point that runs RunTcpThread until it returns, then gives null as the thread
    /// result.
    /// </summary>
    internal static unsafe void* TcpThreadProc(YHTCP* self)
    {
        RunTcpThread(self);
        return null;
    }

    /// <summary>
    /// The byte at 56 acts as a once-only guard. It is cleared before foa is called, so a later
    /// CloseTcp finds it zero and does nothing.
    /// </summary>
    internal static unsafe void CloseTcp(YHTCP* self)
    {
        if (*(byte*) ((int) self + 56) == 0)
        {
        }
        else
        {
            *(sbyte*) ((int) self + 56) = 0;
            foa(self);
        }
    }

    internal static unsafe int SendTcp(YHTCP* self, sbyte* buffer, int size)
    {
        return SendTcpCore(self, buffer, size);
    }

    /// <summary>
    /// Writes the AtomicBoolean at offset 108 that CheckDelivery reads and ResetDelivery clears.
    /// </summary>
    internal static unsafe void SetProcessEnabled(YHTCP* self, [MarshalAs(UnmanagedType.U1)] bool flag)
    {
        SetAtomicBoolean((AtomicBoolean*) ((int) self + 108), flag);
    }

    /// <summary>
    /// Watchdog over two shared fields: the flag at 108 and the counter at 136. The counter adds
    /// timeout on every call made while the flag is clear. A set flag resets both fields and
    /// returns true. When the counter reaches the limit stored at offset 40, fmr is called with (1,
    /// 0), the counter is reset and false is returned. Below the limit the call returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CheckDelivery(YHTCP* self, int timeout)
    {
        bool result;
        if (GetAtomicBoolean((AtomicBoolean*) ((int) self + 108)))
        {
            ResetDelivery(self);
            result = true;
        }
        else
        {
            // Suppose AddAtomicInteger returns the new total, with a limit of 3000 and a timeout
            // of 1000. Calls with the flag clear then give true, true and false, and
            // ResetAtomicInteger runs on the third call.
            int elapsed = AddAtomicInteger((AtomicInteger*) ((int) self + 136), timeout);
            if (elapsed >= *(int*) ((int) self + 40))
            {
                fmr((YHNet*) self, 1, 0);
                ResetAtomicInteger((AtomicInteger*) ((int) self + 136));
                result = false;
            }
            else
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Clears both watchdog fields. CheckDelivery calls it whenever it finds the flag set, so the
    /// count restarts after each set flag.
    /// </summary>
    internal static unsafe void ResetDelivery(YHTCP* self)
    {
        ResetAtomicBoolean((AtomicBoolean*) ((int) self + 108));
        ResetAtomicInteger((AtomicInteger*) ((int) self + 136));
    }

    internal static void mStdFun2()
    {
    }

    internal static int TestFunc(int a)
    {
        return a;
    }

    /// <summary>
    /// The value at offset 28 is an initial delay and offset 32 is the period, both handed to cyw
    /// as wait times. OnTimer runs once after the delay and then once per period. The thread exits as
    /// soon as cyw reports stop.
    /// </summary>
    internal static unsafe void* TimerThreadProc(YHTimer* self)
    {
        bool stopped = false;
        // A delay of 0 or less skips the first wait, so the loop's wait comes before the first OnTimer
        // call.
        if (*(int*) ((int) self + 28) > 0)
        {
            stopped = cyw((YHThread*) self, *(int*) ((int) self + 12), *(int*) ((int) self + 28));
            if (stopped)
            {
                return null;
            }
            OnTimer(self);
        }
        // pollWait and remainingWait always add up to the period at offset 32. A period of 1000
        // splits into 100 and 900. A period of 100 makes remainingWait 0, so the split becomes 50
        // and 50. A period of 1 splits into 0 and 1.
        int pollWait = 100;
        int remainingWait = *(int*) ((int) self + 32) - 100;
        if (remainingWait <= 0)
        {
            pollWait = *(int*) ((int) self + 32) / 2;
            remainingWait = *(int*) ((int) self + 32) - pollWait;
        }
        while (true)
        {
            // Sleep(0) gives up the rest of the thread's time slice on every pass, including
            // passes where cyv returns true.
            Sleep(0);
            // A true result from cyv skips the rest of this cycle, so no cyw wait and no OnTimer call
            // happen until it returns false.
            if (cyv((YHThread*) self, (uint) pollWait))
            {
                continue;
            }
            stopped = cyw((YHThread*) self, *(int*) ((int) self + 12), remainingWait);
            if (stopped)
            {
                break;
            }
            OnTimer(self);
        }
        return null;
    }

    internal static unsafe void DestroyTimer(YHTimer* self)
    {
    }

    /// <summary>
    /// Returns the negation of IsSet on the object viewed as its inner yp. InitBase and AssignBase
    /// below use the same view.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotSet(std.xf* self)
    {
        int   flag;
        if (!IsSet((std.yp*) self))
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        return flag != 0;
    }

    internal static unsafe std.xf* InitBase(std.xf* self)
    {
        InitInner((std.yp*) self);
        return self;
    }

    internal static unsafe void AssignBase(std.xf* self, std.xf* _Right)
    {
        AssignInner((std.yp*) self, (std.yp*) _Right);
    }

    internal static unsafe std.xf* ForwardBase(std.xf* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.yp* ForwardInner(std.yp* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void DestroyUdp(YHUDP* self)
    {
    }

    /// <summary>
    /// Setup entry for YHUDP. CloseUdp and ReopenUdp read the fields it fills.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateUdp(YHUDP* self, std.ext_string* host, int port, [MarshalAs(UnmanagedType.U1)] bool asP2P)
    {
        bool created, result;
        // A nonzero byte at 85, the flag that CloseUdp clears, makes the call return true at once
        // and leaves host, port and mode as they were.
        if (*(byte*) ((int) self + 85) != 0)
        {
            result = true;
        }
        else
        {
            // Host at 56, port at 80 and mode at 84 are stored before opening, because ReopenUdp
            // later reads the mode at 84 to pick OpenUdpP2P or OpenUdp.
            AssignString((std.ext_string*) ((int) self + 56), host);
            *(int*) ((int) self + 80)  = port;
            *(bool*) ((int) self + 84) = asP2P;
            if (asP2P)
            {
                created = OpenUdpP2P(self);
            }
            else
            {
                created = OpenUdp(self);
            }
            result = created;
        }
        return result;
    }

    /// <summary>
    /// Acts only when the byte at 85 is nonzero. Clearing it first makes a second call do nothing.
    /// After fpk, the socket at 88 is closed unless it already holds -1, and it is then set to -1.
    /// </summary>
    internal static unsafe void CloseUdp(YHUDP* self)
    {
        if (*(byte*) ((int) self + 85) == 0)
        {
        }
        else
        {
            *(sbyte*) ((int) self + 85) = 0;
            fpk(self);
            if (*(int*) ((int) self + 88) != -1)
            {
                closesocket((uint) *(int*) ((int) self + 88));
                *(int*) ((int) self + 88) = -1;
            }
        }
    }

    internal static unsafe void* UdpThreadProc(YHUDP* self)
    {
        RunUdpThread(self);
        return null;
    }

    /// <summary>
    /// CloseUdp does not touch host, port or mode, so the open call that follows uses the settings
    /// from the last CreateUdp.
    /// </summary>
    internal static unsafe void ReopenUdp(YHUDP* self)
    {
        CloseUdp(self);
        if (*(byte*) ((int) self + 84) != 0)
        {
            OpenUdpP2P(self);
        }
        else
        {
            OpenUdp(self);
        }
    }

    internal static unsafe void DestroyUdp2(YHUDP2* self)
    {
    }

    /// <summary>
    /// Mirrors CreateUdp field for field at the same offsets, but opens through OpenUdp2P2P or
    /// OpenUdp2. CloseUdp2 and ReopenUdp2 mirror CloseUdp and ReopenUdp, with fpz in place of fpk.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateUdp2(YHUDP2* self, std.ext_string* host, int port, [MarshalAs(UnmanagedType.U1)] bool asP2P)
    {
        bool created, result;
        if (*(byte*) ((int) self + 85) != 0)
        {
            result = true;
        }
        else
        {
            AssignString((std.ext_string*) ((int) self + 56), host);
            *(int*) ((int) self + 80)  = port;
            *(bool*) ((int) self + 84) = asP2P;
            if (asP2P)
            {
                created = OpenUdp2P2P(self);
            }
            else
            {
                created = OpenUdp2(self);
            }
            result = created;
        }
        return result;
    }

    internal static unsafe void CloseUdp2(YHUDP2* self)
    {
        if (*(byte*) ((int) self + 85) == 0)
        {
        }
        else
        {
            *(sbyte*) ((int) self + 85) = 0;
            fpz(self);
            if (*(int*) ((int) self + 88) != -1)
            {
                closesocket((uint) *(int*) ((int) self + 88));
                *(int*) ((int) self + 88) = -1;
            }
        }
    }

    internal static unsafe void* Udp2ThreadProc(YHUDP2* self)
    {
        RunUdp2Thread(self);
        return null;
    }

    internal static unsafe void ReopenUdp2(YHUDP2* self)
    {
        CloseUdp2(self);
        if (*(byte*) ((int) self + 84) != 0)
        {
            OpenUdp2P2P(self);
        }
        else
        {
            OpenUdp2(self);
        }
    }

    /// <summary>
    /// Builds a decimal value from str[start_idx] through str[end_idx], both ends included, turning
    /// each character into a digit by subtracting 48. For "172" with indexes 0 and 2 the value
    /// steps 1, 17, 172. When start_idx is greater than end_idx the loop never runs and 0 is
    /// returned, so an empty part between two dots counts as 0.
    /// </summary>
    internal static unsafe int _to_int(sbyte* str, int start_idx, int end_idx)
    {
        int   value = 0;
        for (int pos = start_idx; pos <= end_idx; pos = pos + 1)
        {
            value = value * 10 + (*(str + pos) - 48);
        }
        return value;
    }

    /// <summary>
    /// Parses dotted text into an int with the first part in the top byte. Each dot closes a part,
    /// shifted left by octet * 8, with octet counting down from 3. The terminating zero byte closes
    /// the last part.
    /// </summary>
    internal static unsafe int ip_to_int(sbyte* ip)
    {
        int  pos, octet, result;
        sbyte ch;
        int   start = 0;
        pos = 0;
        result = 0;
        octet = 3;
        while (true)
        {
            ch = *(ip + pos);
            if (ch == 0)
            {
                if (octet >= 0)
                {
                    result = result | _to_int(ip, start, pos - 1) << octet * 8;
                }
                break;
            }
            if (ch == 46)
            {
                int  shift;
                int   part = _to_int(ip, start, pos - 1);
                shift = octet * 8;
                result = result | part << shift;
                octet = octet - 1;
                start = pos + 1;
            }
            pos = pos + 1;
        }
        return result;
    }

    internal static unsafe void SetSocketIndex(YHUDP2* self, int index)
    {
        *(int*) ((int) self + 124) = index;
    }

    internal static unsafe void DestroyTechHandler(YHTechHandler* self)
    {
    }

    internal static unsafe void HandleTechMessage(YHTechHandler* self, byte* message, int size)
    {
    }

    internal static unsafe void CloseTechHandler(YHTechHandler* self)
    {
    }

    /// <summary>
    /// Releases the pointer at offset 4 through ReleasePointer when it is nonzero, then zeroes it
    /// so a second ClearField does not release it again. Finally clears the short at offset 0.
    /// </summary>
    internal static unsafe void ClearField(s_t_field* self)
    {
        if (*(int*) ((int) self + 4) != 0)
        {
            ReleasePointer(*(int*) ((int) self + 4));
            *(int*) ((int) self + 4) = 0;
        }
        *(short*) self = 0;
    }

    /// <summary>
    /// Bit 1 of flags also frees the 8-byte object itself after ClearField. Without that bit only
    /// the contents are cleared. self is returned in both cases.
    /// </summary>
    internal static unsafe void* DeleteField(s_t_field* self, uint flags)
    {
        ClearField(self);
        if ((flags & 1) != 0)
        {
            delete(self, 8);
        }
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FieldIteratorNotEqual(std.nk* self, std.nk* _Right)
    {
        int   flag;
        if (!FieldIteratorEqual(self, _Right))
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        return flag != 0;
    }

    internal static unsafe s_t_field** FieldIteratorValue(std.nl* self)
    {
        return FieldConstIteratorValue((std.nk*) self);
    }

    /// <summary>
    /// Destroys the elements in [first, last) and sets last back to first. First and end of storage
    /// stay as they were, so the allocated capacity is kept.
    /// </summary>
    internal static unsafe void ClearFieldVector(std.nm* self)
    {
        OrphanFieldVector((std.nn*) self);
        DestroyFieldRange(self, *FieldVectorFirstMutable((std.nn*) self), *FieldVectorLastMutable((std.nn*) self));
        *FieldVectorLastMutable((std.nn*) self) = *FieldVectorFirstMutable((std.nn*) self);
    }

    /// <summary>
    /// The vector is empty exactly when the first and last pointers, at offsets 0 and 4, are equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsFieldVectorEmpty(std.nm* self)
    {
        int   flag;
        if (*(int*) FieldVectorFirst((std.nn*) self) == *(int*) FieldVectorLast((std.nn*) self))
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        return flag != 0;
    }

    /// <summary>
    /// End and begin iterators are built from the last and first slots, tied to the vector's data
    /// block for AdoptIterator.
    /// </summary>
    internal static unsafe std.nl* FieldVectorEnd(std.nm* self, std.nl* iterator)
    {
        InitFieldIterator(iterator, *FieldVectorLastMutable((std.nn*) self), (std._Container_base0*) FieldVectorData((std.nn*) self));
        return iterator;
    }

    internal static unsafe std.nl* FieldVectorBegin(std.nm* self, std.nl* iterator)
    {
        InitFieldIterator(iterator, *FieldVectorFirstMutable((std.nn*) self), (std._Container_base0*) FieldVectorData((std.nn*) self));
        return iterator;
    }

    internal static unsafe void DestroyFieldVector(std.nm* self)
    {
        TidyFieldVector(self);
    }

    /// <summary>
    /// Two iterators are equal when their stored element pointers match. When their containers
    /// differ, CheckFieldIterators is called, and it has an empty body.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FieldIteratorEqual(std.nk* self, std.nk* _Right)
    {
        if (GetIteratorContainer((std._Iterator_base0*) self) != GetIteratorContainer((std._Iterator_base0*) _Right))
        {
            CheckFieldIterators(self, _Right);
        }
        int   flag;
        if (*(int*) self == *(int*) _Right)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        return flag != 0;
    }

    internal static unsafe s_t_field** FieldConstIteratorValue(std.nk* self)
    {
        return *(s_t_field***) self;
    }

    internal static unsafe std.nl* IncrementFieldIterator(std.nl* self)
    {
        IncrementFieldConstIterator((std.nk*) self);
        return self;
    }

    internal static unsafe std.nl* InitFieldIterator(std.nl* self, s_t_field** _Parg, std._Container_base0* _Pvector)
    {
        InitFieldConstIterator((std.nk*) self, _Parg, _Pvector);
        return self;
    }

    /// <summary>
    /// The vector data is three 4-byte pointers: first at 0, last at 4 and end of storage at 8.
    /// These accessors return the address of a slot, not the element pointer, so callers
    /// dereference once more.
    /// </summary>
    internal static unsafe s_t_field*** FieldVectorLast(std.nn* self)
    {
        return (s_t_field***) ((int) FieldVectorDataConst(self) + 4);
    }

    internal static unsafe s_t_field*** FieldVectorLastMutable(std.nn* self)
    {
        return (s_t_field***) ((int) FieldVectorData(self) + 4);
    }

    internal static unsafe s_t_field*** FieldVectorFirst(std.nn* self)
    {
        return (s_t_field***) FieldVectorDataConst(self);
    }

    internal static unsafe s_t_field*** FieldVectorFirstMutable(std.nn* self)
    {
        return (s_t_field***) FieldVectorData(self);
    }

    internal static unsafe std.no* FieldVectorData(std.nn* self)
    {
        return FieldPairDataMutable((std.nq*) self);
    }

    internal static unsafe void OrphanFieldVector(std.nn* self)
    {
        OrphanContainerIterators((std._Container_base0*) FieldVectorData(self));
    }

    internal static unsafe std.nn* InitFieldVector(std.nn* self, std.np* _Al)
    {
        std._One_then_variadic_args_t tag = default(std._One_then_variadic_args_t);
        InitFieldPair((std.nq*) self, tag, _Al);
        return self;
    }

    /// <summary>
    /// Runs only when first is nonzero, so an unallocated or already tidied vector is left alone.
    /// The count passed to DeallocateFieldsFrom is (end - first) &gt;&gt; 2 slots of 4 bytes, so
    /// first 0x1000 and end 0x1010 give 4. Zeroing all three pointers afterwards is what makes a
    /// second call skip the work.
    /// </summary>
    internal static unsafe void TidyFieldVector(std.nm* self)
    {
        if (*(int*) FieldVectorFirstMutable((std.nn*) self) != 0)
        {
            OrphanFieldVector((std.nn*) self);
            DestroyFieldRange(self, *FieldVectorFirstMutable((std.nn*) self), *FieldVectorLastMutable((std.nn*) self));
            DeallocateFieldsFrom(FieldVectorAllocator((std.nn*) self), *FieldVectorFirstMutable((std.nn*) self), (uint) (*(int*) FieldVectorEndOfStorage((std.nn*) self) - *(int*) FieldVectorFirstMutable((std.nn*) self) >> 2));
            *(int*) FieldVectorFirstMutable((std.nn*) self) = 0;
            *(int*) FieldVectorLastMutable((std.nn*) self)  = 0;
            *(int*) FieldVectorEndOfStorage((std.nn*) self) = 0;
        }
    }

    internal static unsafe void DestroyFieldRange(std.nm* self, s_t_field** _First, s_t_field** _Last)
    {
        DestroyFields(_First, _Last, FieldVectorAllocator((std.nn*) self));
    }

    internal static unsafe std.np* InitFieldAllocator(std.np* self)
    {
        return self;
    }

    /// <summary>
    /// The data view and the allocator views of the pair are all self, so the allocator takes no
    /// bytes ahead of the three pointers.
    /// </summary>
    internal static unsafe std.no* FieldPairDataMutable(std.nq* self)
    {
        return (std.no*) self;
    }

    internal static unsafe void CheckFieldIterators(std.nk* self, std.nk* other)
    {
    }

    /// <summary>
    /// Advances the stored pointer by 4 bytes, one s_t_field* slot.
    /// </summary>
    internal static unsafe std.nk* IncrementFieldConstIterator(std.nk* self)
    {
        *(int*) self = *(int*) self + 4;
        return self;
    }

    /// <summary>
    /// Stores the element pointer in the iterator's first word, then registers the iterator with
    /// its container through AdoptIterator.
    /// </summary>
    internal static unsafe std.nk* InitFieldConstIterator(std.nk* self, s_t_field** _Parg, std._Container_base0* _Pvector)
    {
        *(s_t_field***) self = _Parg;
        AdoptIterator((std._Iterator_base0*) self, _Pvector);
        return self;
    }

    internal static unsafe void DeallocateFieldsFrom(std.nr* self, s_t_field** _Ptr, uint _Count)
    {
        DeallocateFields((std.np*) self, _Ptr, _Count);
    }

    internal static unsafe s_t_field*** FieldVectorEndOfStorage(std.nn* self)
    {
        return (s_t_field***) ((int) FieldVectorData(self) + 8);
    }

    internal static unsafe std.no* FieldVectorDataConst(std.nn* self)
    {
        return FieldPairDataConst((std.nq*) self);
    }

    internal static unsafe std.nr* FieldVectorAllocator(std.nn* self)
    {
        return FieldPairAllocator((std.nq*) self);
    }

    internal static unsafe std.no* FieldPairDataConst(std.nq* self)
    {
        return (std.no*) self;
    }

    internal static unsafe std.nr* FieldPairAllocator(std.nq* self)
    {
        return (std.nr*) self;
    }

    internal static unsafe void DeallocateFields(std.np* self, s_t_field** _Ptr, uint _Count)
    {
        Deallocate(_Ptr, _Count);
    }

    /// <summary>
    /// Copies the allocator, then zeroes all three pointers, so a new vector starts empty with no
    /// storage, and TidyFieldVector skips it.
    /// </summary>
    internal static unsafe std.nq* InitFieldPair(std.nq* self, std._One_then_variadic_args_t tag, std.np* _Val1)
    {
        CopyFieldAllocator((std.nr*) self, ForwardFieldAllocator(_Val1));
        InitFieldVectorData((std.no*) self);
        return self;
    }

    /// <summary>
    /// The tag overload below has an empty body, so destroying a range does nothing per element.
    /// The s_t_field objects that the slots point at are not cleared or deleted on this path.
    /// </summary>
    internal static unsafe void DestroyFields(s_t_field** _First, s_t_field** _Last, std.nr* _Al)
    {
        std._Scalar_ptr_iterator_tag tag = GetFieldIteratorTag(_First, _Last);
        DestroyFields(_First, _Last, _Al, tag);
    }

    internal static unsafe std.no* InitFieldVectorData(std.no* self)
    {
        *(int*) self        = 0;
        *(int*) ((int) self + 4) = 0;
        *(int*) ((int) self + 8) = 0;
        return self;
    }

    internal static unsafe std.nr* CopyFieldAllocator(std.nr* self, std.np* _Right)
    {
        CopyFieldAllocatorBase((std.np*) self, _Right);
        return self;
    }

    internal static unsafe std.np* ForwardFieldAllocator(std.np* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std._Scalar_ptr_iterator_tag GetFieldIteratorTag(s_t_field** first, s_t_field** last)
    {
        return default(std._Scalar_ptr_iterator_tag);
    }

    internal static unsafe void DestroyFields(s_t_field** _First, s_t_field** _Last, std.nr* _Al, std._Scalar_ptr_iterator_tag tag)
    {
    }

    /// <summary>
    /// A proxy is two words, both set to 0.
    /// </summary>
    internal static unsafe std._Container_proxy* InitContainerProxy(std._Container_proxy* self)
    {
        *(int*) self        = 0;
        *(int*) ((int) self + 4) = 0;
        return self;
    }

    /// <summary>
    /// The container base holds one proxy pointer, set to 0 here.
    /// </summary>
    internal static unsafe std._Container_base12* InitContainerBase(std._Container_base12* self)
    {
        *(int*) self = 0;
        return self;
    }

    internal static unsafe void DestroyContainerBase(std._Container_base12* self)
    {
        OrphanContainerIterators(self);
    }

    internal static unsafe std._Iterator_base12* InitIteratorBase(std._Iterator_base12* self)
    {
        *(int*) self        = 0;
        *(int*) ((int) self + 4) = 0;
        return self;
    }

    internal static unsafe void DestroyIteratorBase(std._Iterator_base12* self)
    {
    }

    /// <summary>
    /// This overload has an empty body, so DestroyContainerBase and the OrphanErrorDeque and
    /// OrphanValueDeque helpers that reach it change nothing.
    /// </summary>
    internal static unsafe void OrphanContainerIterators(std._Container_base12* self)
    {
    }

    internal static unsafe void DestroyValueDeque(std.adn* self)
    {
        DestroyValueDequeCore((std.ado*) self);
    }

    /// <summary>
    /// JsonValueSize's result is cast to int, so a size above int.MaxValue would come back
    /// negative.
    /// </summary>
    internal static unsafe int JsonArraySize(JsonArray* self)
    {
        return (int) JsonValueSize((Json.Value*) self);
    }

    [SpecialName]
    internal static unsafe std.adn* AssignValueDeque(std.adn* self, std.adn* _Right)
    {
        AssignValueDequeCore((std.ado*) self, (std.ado*) _Right);
        return self;
    }

    internal static unsafe void DestroyErrorDequeIterator(std.adq* self)
    {
        DestroyIteratorBase((std._Iterator_base12*) self);
    }

    internal static unsafe std.adr* GetErrorAllocator(std.adv* self)
    {
        return ErrorPairAllocator((std.ady*) self);
    }

    internal static unsafe void DestroyErrorDequeAlloc(std.ady* self)
    {
        DestroyErrorDequeVal((std.aeb*) self);
    }

    internal static unsafe void DestroyValueDequeAlloc(std.adz* self)
    {
        DestroyValueDequeVal((std.aec*) self);
    }

    internal static unsafe void DestroyValueDequeIterator(std.aea* self)
    {
        DestroyIteratorBase((std._Iterator_base12*) self);
    }

    internal static unsafe void DestroyErrorDequeVal(std.aeb* self)
    {
        DestroyContainerBase((std._Container_base12*) self);
    }

    internal static unsafe void DestroyValueDequeVal(std.aec* self)
    {
        DestroyContainerBase((std._Container_base12*) self);
    }

    internal static unsafe std.adr* ErrorPairAllocator(std.ady* self)
    {
        return (std.adr*) self;
    }

    internal static unsafe void DeallocateErrorMap(std.aed* self, Json.Reader.ErrorInfo** _Ptr, uint _Count)
    {
        DeallocateErrorPointers((std.aem*) self, _Ptr, _Count);
    }

    internal static unsafe std.adw* CopyErrorAllocator(std.adw* self, std.adw* _Al)
    {
        CopyErrorAllocatorBase(self, _Al);
        return self;
    }

    internal static unsafe void DeallocateErrors(std.adr* self, Json.Reader.ErrorInfo* _Ptr, uint _Count)
    {
        DeallocateErrorInfos((std.adw*) self, _Ptr, _Count);
    }

    internal static unsafe std.adr* ConvertErrorAllocator(std.adr* self, std.adw* _Right)
    {
        CopyErrorAllocatorBase((std.adw*) self, _Right);
        return self;
    }

    /// <summary>
    /// Deque layout: word 0 is the proxy pointer, 4 the map, 8 the map size, 12 the offset of the
    /// first element and 16 the element count. These accessors return the addresses of those words.
    /// </summary>
    internal static unsafe uint* ErrorDequeSize(std.adv* self)
    {
        return (uint*) ((int) ErrorDequeVal(self) + 16);
    }

    internal static unsafe uint* ErrorDequeOffset(std.adv* self)
    {
        return (uint*) ((int) ErrorDequeVal(self) + 12);
    }

    internal static unsafe uint* ErrorDequeMapSize(std.adv* self)
    {
        return (uint*) ((int) ErrorDequeValMutable(self) + 8);
    }

    internal static unsafe Json.Reader.ErrorInfo*** ErrorDequeMap(std.adv* self)
    {
        return (Json.Reader.ErrorInfo***) ((int) ErrorDequeValMutable(self) + 4);
    }

    internal static unsafe std.aeb* ErrorDequeVal(std.adv* self)
    {
        return ErrorPairVal((std.ady*) self);
    }

    internal static unsafe std.adr* GetErrorAllocatorMutable(std.adv* self)
    {
        return ErrorPairAllocatorMutable((std.ady*) self);
    }

    internal static unsafe void DeallocateValueMap(std.aef* self, Json.Value*** _Ptr, uint _Count)
    {
        DeallocateValuePointerArrays((std.aen*) self, _Ptr, _Count);
    }

    internal static unsafe void DeallocateValues(std.aeg* self, Json.Value** _Ptr, uint _Count)
    {
        DeallocateValuePointers((std.aek*) self, _Ptr, _Count);
    }

    internal static unsafe uint* ValueDequeMapSize(std.adx* self)
    {
        return (uint*) ((int) ValueDequeValMutable(self) + 8);
    }

    internal static unsafe Json.Value**** ValueDequeMap(std.adx* self)
    {
        return (Json.Value****) ((int) ValueDequeValMutable(self) + 4);
    }

    internal static unsafe std.aeg* GetValueAllocator(std.adx* self)
    {
        return ValuePairAllocator((std.adz*) self);
    }

    internal static unsafe std.aeg* GetValueAllocatorMutable(std.adx* self)
    {
        return ValuePairAllocatorMutable((std.adz*) self);
    }

    /// <summary>
    /// Both deque emptiness checks read only the element count at offset 16.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValueDequeEmpty(std.ado* self)
    {
        int   flag;
        if (*(int*) ValueDequeSize((std.adx*) self) == 0)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        return flag != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsErrorDequeEmpty(std.adp* self)
    {
        int   flag;
        if (*(int*) ErrorDequeSize((std.adv*) self) == 0)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        return flag != 0;
    }

    internal static unsafe void DeallocateProxy(std.ael* self, std._Container_proxy* _Ptr, uint _Count)
    {
        DeallocateProxyCore((std.aep*) self, _Ptr, _Count);
    }

    /// <summary>
    /// Both proxy helpers forward the count unchanged to the shared Allocate and Deallocate
    /// routines.
    /// </summary>
    internal static unsafe std._Container_proxy* AllocateProxy(std.ael* self, uint _Count)
    {
        return AllocateProxyCore((std.aep*) self, _Count);
    }

    internal static unsafe std.aeb* ErrorPairVal(std.ady* self)
    {
        return (std.aeb*) self;
    }

    internal static unsafe std.adr* ErrorPairAllocatorMutable(std.ady* self)
    {
        return (std.adr*) self;
    }

    /// <summary>
    /// Registers the iterator with the deque's container base, which sits at offset 0 of the deque
    /// value.
    /// </summary>
    internal static unsafe void AdoptErrorDequeIterator(std.adq* self, std.aeb* _Pdeque)
    {
        AdoptIterator((std._Iterator_base12*) self, (std._Container_base12*) _Pdeque);
    }

    internal static unsafe void DeallocateErrorPointers(std.aem* self, Json.Reader.ErrorInfo** _Ptr, uint _Count)
    {
        Deallocate(_Ptr, _Count);
    }

    internal static unsafe uint* ErrorDequeSizeMutable(std.adv* self)
    {
        return (uint*) ((int) ErrorDequeValMutable(self) + 16);
    }

    internal static unsafe uint* ErrorDequeOffsetMutable(std.adv* self)
    {
        return (uint*) ((int) ErrorDequeValMutable(self) + 12);
    }

    internal static unsafe std.aeb* ErrorDequeValMutable(std.adv* self)
    {
        return ErrorPairValMutable((std.ady*) self);
    }

    internal static unsafe void OrphanErrorDeque(std.adv* self)
    {
        OrphanContainerIterators((std._Container_base12*) ErrorDequeValMutable(self));
    }

    internal static unsafe std._Container_proxy** ErrorDequeProxy(std.adv* self)
    {
        return (std._Container_proxy**) ErrorDequeValMutable(self);
    }

    internal static unsafe uint ErrorDequeBlock(std.adv* self, uint _Off)
    {
        return ErrorDequeBlockIndex(ErrorDequeVal(self), _Off);
    }

    internal static unsafe std.aeg* ValuePairAllocator(std.adz* self)
    {
        return (std.aeg*) self;
    }

    internal static unsafe std.aeg* ValuePairAllocatorMutable(std.adz* self)
    {
        return (std.aeg*) self;
    }

    internal static unsafe void DeallocateValuePointerArrays(std.aen* self, Json.Value*** _Ptr, uint _Count)
    {
        Deallocate(_Ptr, _Count);
    }

    internal static unsafe std.aek* CopyValueAllocator(std.aek* self, std.aek* _Al)
    {
        CopyValueAllocatorBase(self, _Al);
        return self;
    }

    internal static unsafe std.aeg* ConvertValueAllocator(std.aeg* self, std.aek* _Right)
    {
        CopyValueAllocatorBase((std.aek*) self, _Right);
        return self;
    }

    internal static unsafe uint* ValueDequeSize(std.adx* self)
    {
        return (uint*) ((int) ValueDequeVal(self) + 16);
    }

    internal static unsafe uint* ValueDequeSizeMutable(std.adx* self)
    {
        return (uint*) ((int) ValueDequeValMutable(self) + 16);
    }

    internal static unsafe uint* ValueDequeOffset(std.adx* self)
    {
        return (uint*) ((int) ValueDequeVal(self) + 12);
    }

    internal static unsafe uint* ValueDequeOffsetMutable(std.adx* self)
    {
        return (uint*) ((int) ValueDequeValMutable(self) + 12);
    }

    internal static unsafe std.aec* ValueDequeVal(std.adx* self)
    {
        return ValuePairVal((std.adz*) self);
    }

    internal static unsafe std.aec* ValueDequeValMutable(std.adx* self)
    {
        return ValuePairValMutable((std.adz*) self);
    }

    internal static unsafe void OrphanValueDeque(std.adx* self)
    {
        OrphanContainerIterators((std._Container_base12*) ValueDequeValMutable(self));
    }

    internal static unsafe std._Container_proxy** ValueDequeProxy(std.adx* self)
    {
        return (std._Container_proxy**) ValueDequeValMutable(self);
    }

    internal static unsafe uint ValueDequeBlock(std.adx* self, uint _Off)
    {
        return ValueDequeBlockIndex(ValueDequeVal(self), _Off);
    }

    internal static unsafe void DeallocateValuePointers(std.aek* self, Json.Value** _Ptr, uint _Count)
    {
        Deallocate(_Ptr, _Count);
    }

    internal static unsafe void DeallocateErrorInfos(std.adw* self, Json.Reader.ErrorInfo* _Ptr, uint _Count)
    {
        Deallocate(_Ptr, _Count);
    }

    /// <summary>
    /// Copying this allocator returns self with nothing copied, so the error allocator carries no
    /// state. The same holds for CopyValueAllocatorBase.
    /// </summary>
    [SpecialName]
    internal static unsafe std.adw* CopyErrorAllocatorBase(std.adw* self, std.adw* other)
    {
        return self;
    }

    internal static unsafe std._Container_proxy* AllocateProxyCore(std.aep* self, uint _Count)
    {
        return Allocate(_Count, 0, true);
    }

    internal static unsafe void DeallocateProxyCore(std.aep* self, std._Container_proxy* _Ptr, uint _Count)
    {
        Deallocate(_Ptr, _Count);
    }

    internal static unsafe std.aeb* ErrorPairValMutable(std.ady* self)
    {
        return (std.aeb*) self;
    }

    /// <summary>
    /// Maps an element offset to a map slot by masking with map size minus 1. This acts as a
    /// modulus only when the map size is a power of two. With map size 8, offset 13 gives slot 5,
    /// so each error block holds one element.
    /// </summary>
    internal static unsafe uint ErrorDequeBlockIndex(std.aeb* self, uint _Off)
    {
        return _Off & (uint) (*(int*) ((int) self + 8) - 1);
    }

    internal static unsafe std.aec* ValuePairVal(std.adz* self)
    {
        return (std.aec*) self;
    }

    internal static unsafe std.aec* ValuePairValMutable(std.adz* self)
    {
        return (std.aec*) self;
    }

    internal static unsafe void AdoptValueDequeIterator(std.aea* self, std.aec* _Pdeque)
    {
        AdoptIterator((std._Iterator_base12*) self, (std._Container_base12*) _Pdeque);
    }

    /// <summary>
    /// Divides by 4 first, so each value block holds four Json.Value* entries. With map size 8,
    /// offset 13 gives 13 / 4 = 3, then 3 &amp; 7 = 3, and offset 37 gives 9 &amp; 7 = 1.
    /// </summary>
    internal static unsafe uint ValueDequeBlockIndex(std.aec* self, uint _Off)
    {
        return _Off / 4 & (uint) (*(int*) ((int) self + 8) - 1);
    }

    [SpecialName]
    internal static unsafe std.aek* CopyValueAllocatorBase(std.aek* self, std.aek* other)
    {
        return self;
    }
}
