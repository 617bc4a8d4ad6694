/*
 * Wraps a native pass-thru vehicle-interface library in static methods that keep no state between
 * calls. Most public methods follow one pattern: allocate unmanaged blocks with
 * Marshal.AllocHGlobal, copy managed structs or counts into them, call the matching DLL export
 * with each block's address narrowed to a UInt32, copy results back into out or ref parameters,
 * free the blocks, and return the driver's raw UInt32 status. A caller opens a device to get a
 * device ID, connects on it to get a channel ID, and passes that channel to reads, writes,
 * filters, periodic messages and ioctl calls before disconnecting and closing. The returned status
 * can be cast to PassThruError to interpret it.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
namespace CanMonitor
{
    public sealed class WrapperClickJ2534
    {
        /// <summary>
        /// Status codes the native calls return; the wrappers never convert them, so a caller casts
        /// the UInt32, for example a return of 0x09 compares equal to ERR_TIMEOUT.
        /// </summary>
        public enum PassThruError
        {
            /// <summary>
            /// Zero is the only success value; every other member names a failure.
            /// </summary>
            ERR_SUCCESS = 0,
            ERR_NOT_SUPPORTED = 0x01,
            ERR_INVALID_CHANNEL_ID = 0x02,
            ERR_INVALID_PROTOCOL_ID = 0x03,
            ERR_NULL_PARAMETER = 0x04,
            ERR_INVALID_IOCTL_VALUE = 0x05,
            ERR_INVALID_FLAGS = 0x06,
            ERR_FAILED = 0x07,
            ERR_DEVICE_NOT_CONNECTED = 0x08,
            ERR_TIMEOUT = 0x09,
            ERR_INVALID_MSG = 0x0A,
            ERR_INVALID_TIME_INTERVAL = 0x0B,
            ERR_EXCEEDED_LIMIT = 0x0C,
            ERR_INVALID_MSG_ID = 0x0D,
            ERR_DEVICE_IN_USE = 0x0E,
            ERR_INVALID_IOCTL_ID = 0x0F,
            ERR_BUFFER_EMPTY = 0x10,
            ERR_BUFFER_FULL = 0x11,
            ERR_BUFFER_OVERFLOW = 0x12,
            ERR_PIN_INVALID = 0x13,
            ERR_CHANNEL_IN_USE = 0x14,
            ERR_MSG_PROTOCOL_ID = 0x15,
            ERR_INVALID_FILTER_ID = 0x16,
            ERR_NO_FLOW_CONTROL = 0x17,
            ERR_NOT_UNIQUE = 0x18,
            ERR_INVALID_BAUDRATE = 0x19,
            ERR_INVALID_DEVICE_ID = 0x1A,
        }

        /// <summary>
        /// Size 4152 is six UInt32 header fields (24 bytes) plus the 4128-byte Data block, so
        /// Marshal.SizeOf gives 4152 and the multi-message buffers below step by that amount per
        /// message.
        /// </summary>
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4152), SerializableAttribute()]
        public struct PASSTHRU_MSG
        {
            public UInt32 ProtocolID;
            public UInt32 RxStatus;
            public UInt32 TxFlags;
            public UInt32 Timestamp;
            public UInt32 DataSize;
            public UInt32 ExtraDataIndex;
            /// <summary>
            /// Marshalled inline as exactly 4128 bytes, so Data must hold 4128 bytes whenever the
            /// struct is copied to unmanaged memory, or the copy throws.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4128)]
            public byte[] Data;
            /// <summary>
            /// Value sets the length of Data; every caller in this class passes 4128 to match the
            /// marshalled size.
            /// </summary>
            public PASSTHRU_MSG(Int32 Value)
            {
                ProtocolID = 0;
                RxStatus = 0;
                TxFlags = 0;
                Timestamp = 0;
                DataSize = 0;
                ExtraDataIndex = 0;
                Data = new byte[Value];
            }
        }

        /// <summary>
        /// An 8-byte descriptor: a byte count followed by the 32-bit address of those bytes, handed
        /// to ioctl calls that take a byte list.
        /// </summary>
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8), SerializableAttribute()]
        public struct SBYTE_ARRAY
        {
            public UInt32 NumOfBytes;
            public UInt32 BytePtr;
            public SBYTE_ARRAY(UInt32 NumOfBytes_, IntPtr BytePtr_)
            {
                NumOfBytes = NumOfBytes_;
                // The address is narrowed through Int32 to fit the 32-bit field, which holds only
                // while the process uses 32-bit pointers.
                BytePtr = (UInt32)(Int32)BytePtr_;
            }
        }

        /// <summary>
        /// One parameter/value pair; GetConfig and SetConfig wrap exactly one of these in an
        /// SCONFIG_LIST.
        /// </summary>
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8), SerializableAttribute()]
        public struct SCONFIG
        {
            public UInt32 Parameter;
            public UInt32 Value;

            public SCONFIG(UInt32 Parameter_, UInt32 Value_)
            {
                Parameter = Parameter_;
                Value = Value_;
            }
        }

        /// <summary>
        /// Count plus 32-bit address of an SCONFIG array, the same 8-byte shape as SBYTE_ARRAY.
        /// </summary>
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8), SerializableAttribute()]
        public struct SCONFIG_LIST
        {
            public UInt32 NumOfParams;
            public UInt32 ConfigPtr;
            public SCONFIG_LIST(UInt32 NumOfParams_, IntPtr ConfigPtr_)
            {
                NumOfParams = NumOfParams_;
                ConfigPtr = (UInt32)(Int32)ConfigPtr_;
            }
        }

#region C INTERFACE
        /// <summary>
        /// The imports take pointers as UInt32 addresses, so the wrappers pass (UInt32)(Int32) of
        /// an IntPtr; here the first argument is a true pointer and the wrapper always passes null
        /// in it.
        /// </summary>
        [DllImport(@"C:\Program Files (x86)\ClickShopping-MVCI-Drivers\MVCI32.dll", EntryPoint = "PassThruOpen")]
        private static extern unsafe UInt32 PassThruOpen
        (
            void* p0,
            UInt32 p1
        );

        [DllImport(@"C:\Program Files (x86)\ClickShopping-MVCI-Drivers\MVCI32.dll", EntryPoint = "PassThruClose")]
        private static extern UInt32 PassThruClose
        (
            UInt32 p0
        );

        [DllImport(@"C:\Program Files (x86)\ClickShopping-MVCI-Drivers\MVCI32.dll", EntryPoint = "PassThruConnect")]
        private static extern UInt32 PassThruConnect
        (
            UInt32 p0,
            UInt32 p1,
            UInt32 p2,
            UInt32 p3,
            UInt32 p4
        );

        [DllImport(@"C:\Program Files (x86)\ClickShopping-MVCI-Drivers\MVCI32.dll", EntryPoint = "PassThruDisconnect")]
        private static extern UInt32 PassThruDisconnect
        (
            UInt32 p0
        );

        /// <summary>
        /// Arguments are channel, address of a message array, address of a count the wrapper fills
        /// before the call and reads after it, and a timeout.
        /// </summary>
        [DllImport(@"C:\Program Files (x86)\ClickShopping-MVCI-Drivers\MVCI32.dll", EntryPoint = "PassThruReadMsgs")]
        private static extern UInt32 PassThruReadMsgs
        (
            UInt32 p0,
            UInt32 p1,
            UInt32 p2,
            UInt32 p3
        );

        [DllImport(@"C:\Program Files (x86)\ClickShopping-MVCI-Drivers\MVCI32.dll", EntryPoint = "PassThruWriteMsgs")]
        private static extern UInt32 PassThruWriteMsgs
        (
            UInt32 p0,
            UInt32 p1,
            UInt32 p2,
            UInt32 p3
        );

        [DllImport(@"C:\Program Files (x86)\ClickShopping-MVCI-Drivers\MVCI32.dll", EntryPoint = "PassThruStartPeriodicMsg")]
        private static extern UInt32 PassThruStartPeriodicMsg
        (
            UInt32 p0,
            UInt32 p1,
            UInt32 p2,
            UInt32 p3
        );

        [DllImport(@"C:\Program Files (x86)\ClickShopping-MVCI-Drivers\MVCI32.dll", EntryPoint = "PassThruStopPeriodicMsg")]
        private static extern UInt32 PassThruStopPeriodicMsg
        (
            UInt32 p0,
            UInt32 p1
        );

        [DllImport(@"C:\Program Files (x86)\ClickShopping-MVCI-Drivers\MVCI32.dll", EntryPoint = "PassThruGetLastError")]
        private static extern UInt32 PassThruGetLastError
        (
            UInt32 p0
        );

        /// <summary>
        /// Channel, filter type, then the addresses of the mask, pattern and flow-control messages,
        /// and the address that receives the filter ID.
        /// </summary>
        [DllImport(@"C:\Program Files (x86)\ClickShopping-MVCI-Drivers\MVCI32.dll", EntryPoint = "PassThruStartMsgFilter")]
        private static extern UInt32 PassThruStartMsgFilter
        (
            UInt32 p0,
            UInt32 p1,
            UInt32 p2,
            UInt32 p3,
            UInt32 p4,
            UInt32 p5
        );

        [DllImport(@"C:\Program Files (x86)\ClickShopping-MVCI-Drivers\MVCI32.dll", EntryPoint = "PassThruStopMsgFilter")]
        private static extern UInt32 PassThruStopMsgFilter
        (
            UInt32 p0,
            UInt32 p1
        );

        [DllImport(@"C:\Program Files (x86)\ClickShopping-MVCI-Drivers\MVCI32.dll", EntryPoint = "PassThruSetProgrammingVoltage")]
        private static extern UInt32 PassThruSetProgrammingVoltage
        (
            UInt32 p0,
            UInt32 p1,
            UInt32 p2
        );

        [DllImport(@"C:\Program Files (x86)\ClickShopping-MVCI-Drivers\MVCI32.dll", EntryPoint = "PassThruReadVersion")]
        private static extern UInt32 PassThruReadVersion
        (
            UInt32 p0,
            UInt32 p1,
            UInt32 p2,
            UInt32 p3
        );

        /// <summary>
        /// Channel, ioctl ID, input address, output address; the wrappers pass 0 for whichever side
        /// an ID does not use.
        /// </summary>
        [DllImport(@"C:\Program Files (x86)\ClickShopping-MVCI-Drivers\MVCI32.dll", EntryPoint = "PassThruIoctl")]
        private static extern UInt32 PassThruIoctl
        (
            UInt32 p0,
            UInt32 p1,
            UInt32 p2,
            UInt32 p3
        );
#endregion

        #region WRAPPER CALLS

        /// <summary>
        /// Checks for a file whose path comes from StringLookup; true only means the file is
        /// present, not that it loads.
        /// </summary>
        public static bool  DriverExists()
        {
            return System.IO.File.Exists (StringLookup.GetString(0x669774C2));
        }

        /// <summary>
        /// The driver writes the device ID into a 4-byte unmanaged block that is read back whatever
        /// the return code, so DeviceID is meaningful only when the result is 0.
        /// </summary>
        public static unsafe UInt32 OpenDevice (out UInt32 DeviceID)
        {
            void* pDeviceID = null;
            IntPtr pDeviceID_ = Marshal.AllocHGlobal(4);
            // Null goes in the first argument and the block's address in the second.
            UInt32 ret_Value = PassThruOpen(pDeviceID,(UInt32)(Int32)pDeviceID_);
            DeviceID = (UInt32)Marshal.PtrToStructure(pDeviceID_, typeof(UInt32));
            Marshal.FreeHGlobal(pDeviceID_);
            return ret_Value;
        }

        /// <summary>
        /// Same pattern as OpenDevice: a 4-byte block receives the channel ID that every later
        /// channel call takes, and it is valid only on a 0 return.
        /// </summary>
        public static UInt32 Connect
        (
            UInt32 DeviceID,
            UInt32 ProtocolID_,
            UInt32 Flags,
            UInt32 BaudRate,
            out UInt32 ChannelID
        )
        {
            IntPtr pChannelID_ = Marshal.AllocHGlobal(4);
            UInt32 ret_Value = PassThruConnect(DeviceID, ProtocolID_,Flags, BaudRate,(UInt32)(Int32)pChannelID_);
            ChannelID = (UInt32)Marshal.PtrToStructure(pChannelID_, typeof(UInt32));
            Marshal.FreeHGlobal(pChannelID_);
            return ret_Value;
        }

        /// <summary>
        /// Passes the channel ID straight through; no unmanaged memory is involved.
        /// </summary>
        public static UInt32 Disconnect(UInt32 ChannelID)
        {
            return PassThruDisconnect(ChannelID);
        }

        public static UInt32 Close(UInt32 DeviceID)
        {
            return PassThruClose(DeviceID);
        }

        /// <summary>
        /// NumMsgs goes in as the number of slots to allocate and comes back as the number the
        /// driver reports filled; only that many are copied out, so pMsg is empty when the count
        /// comes back 0.
        /// </summary>
        public static UInt32 ReadMessages 
        (
            UInt32 ChannelID,
            out PASSTHRU_MSG[] pMsg,
            ref UInt32 NumMsgs,
            UInt32 Timeout
        ) 
        {
            PASSTHRU_MSG _Msg = new PASSTHRU_MSG(4128);
            // One 4152-byte slot per requested message: asking for 3 allocates 3 * 4152 = 12456
            // bytes.
            IntPtr pBuffer = Marshal.AllocHGlobal((Int16)(NumMsgs) * Marshal.SizeOf(_Msg));
            IntPtr pNumMsg = Marshal.AllocHGlobal(4);
            // The capacity is written before the call so the driver sees how many slots it may
            // fill.
            Marshal.StructureToPtr(NumMsgs,pNumMsg,false);
            UInt32 ret_Value = PassThruReadMsgs
            (
                ChannelID, 
                (UInt32)(Int32)pBuffer,
                (UInt32)(Int32)pNumMsg,
                Timeout
            );
            // The loop below copies exactly this many slots.
            NumMsgs = (UInt32)Marshal.PtrToStructure(pNumMsg, typeof(UInt32));
            Marshal.FreeHGlobal(pNumMsg);
            pMsg = new PASSTHRU_MSG[NumMsgs];
            for (UInt32 r = 0; r < NumMsgs; r++)
            {
                pMsg[r] = new PASSTHRU_MSG(4128);
                // Slot r starts r * 4152 bytes in; for r = 2 that is offset 8304.
                IntPtr TempPtr = new IntPtr((UInt32)(Int32)(pBuffer)+(r*Marshal.SizeOf(_Msg)));
                pMsg[r] = (PASSTHRU_MSG)Marshal.PtrToStructure(TempPtr, typeof(PASSTHRU_MSG));
            }
            // Freed only after every slot has been copied into managed structs.
            Marshal.FreeHGlobal(pBuffer);
            return ret_Value;
        }

        /// <summary>
        /// Mirror of ReadMessages: the first NumMsgs entries of pMsg go into consecutive 4152-byte
        /// slots, and NumMsgs comes back as the count the driver writes into the count block.
        /// </summary>
        public static UInt32 WriteMessages
        (
            UInt32 ChannelID, 
            PASSTHRU_MSG[] pMsg,
            ref UInt32 NumMsgs,
            UInt32 Timeout
        )
        {
            
            PASSTHRU_MSG _Msg = new PASSTHRU_MSG(4128);
            IntPtr pBuffer = Marshal.AllocHGlobal((Int16)(NumMsgs) * Marshal.SizeOf(_Msg));
            IntPtr pNumMsg = Marshal.AllocHGlobal(4);
            Marshal.StructureToPtr(NumMsgs, pNumMsg, false);
            // pMsg must have at least NumMsgs entries, each with a 4128-byte Data array, or the
            // copy throws before the driver is called.
            for (UInt32 r = 0; r < NumMsgs; r++)
            {
                IntPtr TempPointer = new IntPtr((UInt32)(Int32)(pBuffer) + (r * Marshal.SizeOf(_Msg)));
                Marshal.StructureToPtr(pMsg[r], TempPointer, false);
            }
            UInt32 ret_Value = PassThruWriteMsgs
                (
                    ChannelID,
                    (UInt32)(Int32)pBuffer,
                    (UInt32)(Int32)pNumMsg,
                    Timeout
                );
            NumMsgs = (UInt32)Marshal.PtrToStructure(pNumMsg,typeof(UInt32));
            Marshal.FreeHGlobal(pNumMsg);
            Marshal.FreeHGlobal(pBuffer);
            return ret_Value;
        }

        /// <summary>
        /// The message is copied to unmanaged memory and its address passed with the interval; the
        /// ID written back is what StopPeriodicMessage takes to end it.
        /// </summary>
        public static unsafe UInt32 StartPeriodicMessage
        (
            UInt32 ChannelID,
            PASSTHRU_MSG pMsg,
            out UInt32 MsgID,
            UInt32 TimeInterval
        ) 
        {
            IntPtr pBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(pMsg));
            Marshal.StructureToPtr(pMsg, pBuffer, false);
            IntPtr pMsgID = Marshal.AllocHGlobal(4);
            UInt32 ret_Value = PassThruStartPeriodicMsg(ChannelID,(UInt32)(Int32)pBuffer,(UInt32)(Int32)pMsgID,TimeInterval);
            MsgID = (UInt32)Marshal.PtrToStructure(pMsgID,typeof(UInt32));
            Marshal.FreeHGlobal(pMsgID);
            Marshal.FreeHGlobal(pBuffer);
            return ret_Value;
        }

        public static UInt32 StopPeriodicMessage(UInt32 ChannelID, UInt32 MsgID)
        {
            return PassThruStopPeriodicMsg(ChannelID, MsgID);
        }

        /// <summary>
        /// Mask and pattern are always copied out; the flow-control message is copied only for
        /// filter types other than 1 and 2. The FilterID returned is what StopMessageFilter takes.
        /// </summary>
        public static unsafe UInt32 StartMessageFilter 
        (
            UInt32 ChannelID,
            UInt32 FilterType,
            PASSTHRU_MSG pMaskMsg,
            PASSTHRU_MSG pPatternMsg,
            PASSTHRU_MSG FlowControlMsg,
            out UInt32 FilterID
        )
        {
            IntPtr pMaskMsg_ = Marshal.AllocHGlobal(Marshal.SizeOf(pMaskMsg));
            Marshal.StructureToPtr(pMaskMsg, pMaskMsg_, false);
            IntPtr pPatternMsg_ = Marshal.AllocHGlobal(Marshal.SizeOf(pPatternMsg));
            Marshal.StructureToPtr(pPatternMsg, pPatternMsg_, false);

            IntPtr FlowControlMsg_;
            // For types 1 and 2 a zero address is passed and FlowControlMsg is ignored; for any
            // other type, such as 3, it is marshalled and its address sent.
            if (FilterType == 2 || FilterType == 1)
            {
                FlowControlMsg_ = IntPtr.Zero;
            }
            else
            {
                FlowControlMsg_ = Marshal.AllocHGlobal(Marshal.SizeOf(FlowControlMsg));
                Marshal.StructureToPtr(FlowControlMsg, FlowControlMsg_, false);
            }
            IntPtr FilterID_ = Marshal.AllocHGlobal(4);
            UInt32 ret_Value = PassThruStartMsgFilter
                (
                    ChannelID,
                    FilterType,
                    (UInt32)(Int32)pMaskMsg_,
                    (UInt32)(Int32)pPatternMsg_,
                    (UInt32)(Int32)FlowControlMsg_,
                    (UInt32)(Int32)FilterID_
                );
            FilterID = (UInt32)Marshal.PtrToStructure(FilterID_, typeof(UInt32));
            Marshal.FreeHGlobal(FilterID_);
            Marshal.FreeHGlobal(pMaskMsg_);
            Marshal.FreeHGlobal(pPatternMsg_);
            // When FlowControlMsg_ is IntPtr.Zero, FreeHGlobal does nothing, so this one call
            // covers both branches.
            Marshal.FreeHGlobal(FlowControlMsg_);
            return ret_Value;
        }

        public static UInt32 StopMessageFilter(UInt32 ChannelID,UInt32 FilterID)
        {
            return PassThruStopMsgFilter(ChannelID, FilterID);
        }

        /// <summary>
        /// Pin and voltage are passed through with no conversion or range check.
        /// </summary>
        public static UInt32 SetProgrammingVoltage
        (
            UInt32 DeviceID,
            UInt32 PinNumber,
            UInt32 Voltage
        )
        {
            return PassThruSetProgrammingVoltage(DeviceID, PinNumber, Voltage);
        }

        /// <summary>
        /// Three 255-byte blocks receive ANSI text; PtrToStringAnsi reads each up to its first zero
        /// byte, so the driver must end each string within its 255 bytes.
        /// </summary>
        public static UInt32 ReadVersion
        (
            UInt32 DeviceID, 
            out String FirmwareVersion,
            out String DllVersion,
            out String ApiVersion
        )
        {
            IntPtr pFirmwareVersion = Marshal.AllocHGlobal(255);
            IntPtr pDllVersion = Marshal.AllocHGlobal(255);
            IntPtr pApiVersion = Marshal.AllocHGlobal(255);
            UInt32 ret_Value = PassThruReadVersion(DeviceID, (UInt32)(Int32)pFirmwareVersion, (UInt32)(Int32)pDllVersion, (UInt32)(Int32)pApiVersion);
            FirmwareVersion = Marshal.PtrToStringAnsi(pFirmwareVersion);
            DllVersion = Marshal.PtrToStringAnsi(pDllVersion);
            ApiVersion = Marshal.PtrToStringAnsi(pApiVersion);
            Marshal.FreeHGlobal(pFirmwareVersion);
            Marshal.FreeHGlobal(pDllVersion);
            Marshal.FreeHGlobal(pApiVersion);
            return ret_Value;
        }

        /// <summary>
        /// One 255-byte block receives the driver's ANSI text, which becomes ErrorDescription; the
        /// numeric return is passed back unchanged.
        /// </summary>
        public static UInt32 GetLastError (out String ErrorDescription)
        {
            IntPtr Buffer = Marshal.AllocHGlobal(255);
            UInt32 ret_Value = PassThruGetLastError((UInt32)(Int32)Buffer);
            ErrorDescription = Marshal.PtrToStringAnsi(Buffer);
            Marshal.FreeHGlobal(Buffer);
            return ret_Value;
        }

        /// <summary>
        /// Builds an input SBYTE_ARRAY holding the single byte 0x33 and an output SBYTE_ARRAY over
        /// two bytes, sends their addresses to ioctl 0x04, then returns output byte 0 as Mode and
        /// byte 1 as Value.
        /// </summary>
        public static UInt32 ReadIoctlBytes(UInt32 ChannelID, out Byte Mode, out Byte Value)
        {
            IntPtr pInput;
            IntPtr pOutput;

            IntPtr pInputByte = Marshal.AllocHGlobal(1);
            SBYTE_ARRAY Input = new SBYTE_ARRAY(1, pInputByte);
            Marshal.WriteByte(pInputByte, 0x33);
            IntPtr pOutputBytes = Marshal.AllocHGlobal(2);
            SBYTE_ARRAY Output = new SBYTE_ARRAY(2, pOutputBytes);

            // The descriptors also need unmanaged copies because the ioctl receives their
            // addresses, and each descriptor in turn points at its own byte block.
            pInput = Marshal.AllocHGlobal(Marshal.SizeOf(Input));
            pOutput = Marshal.AllocHGlobal(Marshal.SizeOf(Output));
            Marshal.StructureToPtr(Input, pInput, false);
            Marshal.StructureToPtr(Output, pOutput, false);
            UInt32 ret_Value = PassThruIoctl(ChannelID, 0x04, (UInt32)(Int32)pInput, (UInt32)(Int32)pOutput);
            Mode = Marshal.ReadByte(pOutputBytes);
            // The second output byte sits at offset 1 of the two-byte block.
            Value = Marshal.ReadByte(new IntPtr((UInt32)(Int32)pOutputBytes + 1));
            // Four blocks are freed: the two descriptors and the two byte blocks they describe.
            Marshal.FreeHGlobal(pInput);
            Marshal.FreeHGlobal(pOutput);
            Marshal.FreeHGlobal(pInputByte);
            Marshal.FreeHGlobal(pOutputBytes);
            return ret_Value;
        }

        /// <summary>
        /// Copies pInput out, gives ioctl 0x05 a 4152-byte output block, and marshals that block
        /// back into pOutput after the call.
        /// </summary>
        public static UInt32 IoctlReadMessage(UInt32 ChannelID, PASSTHRU_MSG pInput, out PASSTHRU_MSG pOutput)
        {
            pOutput = new PASSTHRU_MSG(4128);
            IntPtr ptrInput = Marshal.AllocHGlobal(Marshal.SizeOf(pInput));
            IntPtr ptrOutput = Marshal.AllocHGlobal(Marshal.SizeOf(pOutput));
            Marshal.StructureToPtr(pInput, ptrInput, false);
            UInt32 ret_Value = PassThruIoctl(ChannelID, 0x05, (UInt32)(Int32)ptrInput, (UInt32)(Int32)ptrOutput);
            pOutput = (PASSTHRU_MSG)Marshal.PtrToStructure(ptrOutput, typeof(PASSTHRU_MSG));
            Marshal.FreeHGlobal(ptrInput);
            Marshal.FreeHGlobal(ptrOutput);
            return ret_Value;
        }

        /// <summary>
        /// Follows the same steps and ioctl ID as IoctlReadMessage.
        /// </summary>
        public static UInt32 IoctlWriteMessage(UInt32 ChannelID, PASSTHRU_MSG pInput, out PASSTHRU_MSG pOutput)
        {
            pOutput = new PASSTHRU_MSG(4128);
            IntPtr pInput_ = Marshal.AllocHGlobal(Marshal.SizeOf(pInput));
            IntPtr pOutput_ = Marshal.AllocHGlobal(Marshal.SizeOf(pOutput));
            Marshal.StructureToPtr(pInput, pInput_, false);
            UInt32 ret_Value = PassThruIoctl(ChannelID, 0x05, (UInt32)(Int32)pInput_, (UInt32)(Int32)pOutput_);
            pOutput = (PASSTHRU_MSG)Marshal.PtrToStructure(pOutput_, typeof(PASSTHRU_MSG));
            Marshal.FreeHGlobal(pInput_);
            Marshal.FreeHGlobal(pOutput_);
            return ret_Value;
        }

        /// <summary>
        /// Wraps one SCONFIG in an SCONFIG_LIST with count 1 that points at its unmanaged copy, and
        /// passes the list's address to ioctl 0x02 with no output.
        /// </summary>
        public static unsafe UInt32 SetConfig(UInt32 ChannelID, SCONFIG pInput)
        {
            IntPtr Temp = Marshal.AllocHGlobal(Marshal.SizeOf(pInput));
            Marshal.StructureToPtr(pInput, Temp, false);
            SCONFIG_LIST SCONFIG_LIST_Input = new SCONFIG_LIST(1, Temp);
            IntPtr ptrInput = Marshal.AllocHGlobal(Marshal.SizeOf(SCONFIG_LIST_Input));
            Marshal.StructureToPtr(SCONFIG_LIST_Input, ptrInput, false);
            UInt32 ret_Value = PassThruIoctl(ChannelID, 0x02, (UInt32)(Int32)ptrInput, 0);
            // Both blocks stay allocated until the call returns because the list refers to Temp by
            // address.
            Marshal.FreeHGlobal(Temp);
            Marshal.FreeHGlobal(ptrInput);
            return ret_Value;
        }

        /// <summary>
        /// Ioctl 0x0C takes an SBYTE_ARRAY descriptor, so the byte is passed through one that
        /// describes it, with no output pointer.
        /// </summary>
        public static unsafe UInt32 SetByteValue(UInt32 ChannelID, Byte BaudMode)
        {
            IntPtr Temp = Marshal.AllocHGlobal(1);
            SBYTE_ARRAY InputByteArray = new SBYTE_ARRAY(1, Temp);
            Marshal.WriteByte(Temp, BaudMode);
            IntPtr ptrInputArray = Marshal.AllocHGlobal(Marshal.SizeOf(InputByteArray));
            Marshal.StructureToPtr(InputByteArray, ptrInputArray, false);
            UInt32 ret_Value = PassThruIoctl(ChannelID, 0x0C, (UInt32)(Int32)ptrInputArray, 0);
            Marshal.FreeHGlobal(Temp);
            Marshal.FreeHGlobal(ptrInputArray);
            return ret_Value;
        }

        /// <summary>
        /// Same as SetByteValue except the output address is passed explicitly as IntPtr.Zero, and
        /// freeing that zero pointer does nothing.
        /// </summary>
        public static unsafe UInt32 SetByteValues(UInt32 ChannelID, Byte BaudMode)
        {
            IntPtr ptrInputArray;
            IntPtr Temp = Marshal.AllocHGlobal(1);
            SBYTE_ARRAY InputByteArray = new SBYTE_ARRAY(1, Temp);
            Marshal.WriteByte(Temp, BaudMode);
            ptrInputArray = Marshal.AllocHGlobal(Marshal.SizeOf(InputByteArray));
            Marshal.StructureToPtr(InputByteArray, ptrInputArray, false);
            IntPtr ptrOutput = IntPtr.Zero;
            UInt32 ret_Value = PassThruIoctl(ChannelID, 0x0C, (UInt32)(Int32)ptrInputArray, (UInt32)(Int32)ptrOutput);
            Marshal.FreeHGlobal(ptrInputArray);
            Marshal.FreeHGlobal(ptrOutput);
            Marshal.FreeHGlobal(Temp);
            return ret_Value;
        }

        /// <summary>
        /// Like SetConfig but with ioctl 0x01: pInput's copy is sent inside a one-entry list, and
        /// after the call pInput is refreshed from that same block, so whatever the driver wrote
        /// there, such as Value, comes back to the caller.
        /// </summary>
        public static unsafe UInt32 GetConfig(UInt32 ChannelID, ref SCONFIG pInput)
        {
            IntPtr Temp = Marshal.AllocHGlobal(Marshal.SizeOf(pInput));
            Marshal.StructureToPtr(pInput, Temp, false);
            SCONFIG_LIST SCONFIG_LIST_Input = new SCONFIG_LIST(1, Temp);
            IntPtr ptrInput = Marshal.AllocHGlobal(Marshal.SizeOf(SCONFIG_LIST_Input));
            Marshal.StructureToPtr(SCONFIG_LIST_Input, ptrInput, false);
            UInt32 ret_Value = PassThruIoctl(ChannelID, 0x01, (UInt32)(Int32)ptrInput, 0);
            pInput = (SCONFIG)Marshal.PtrToStructure(Temp, typeof(SCONFIG));
            Marshal.FreeHGlobal(Temp);
            Marshal.FreeHGlobal(ptrInput);
            return ret_Value;
        }

        /// <summary>
        /// Ioctls 0x07 through 0x0B take no input or output, so both addresses are 0; these five
        /// wrappers differ only in the ID.
        /// </summary>
        public static unsafe UInt32 ClearTxBuffer(UInt32 ChannelID)
        {
            return PassThruIoctl(ChannelID, 0x07, 0, 0);
        }

        public static unsafe UInt32 ClearRxBuffer(UInt32 ChannelID)
        {
            return PassThruIoctl(ChannelID, 0x08, 0, 0);
        }

        public static unsafe UInt32 ClearPeriodicMessages(UInt32 ChannelID)
        {
            return PassThruIoctl(ChannelID, 0x09, 0, 0);
        }

        public static unsafe UInt32 ClearMessageFilters(UInt32 ChannelID)
        {
            return PassThruIoctl(ChannelID, 0x0A, 0, 0);
        }

        public static unsafe UInt32 ClearFunctionalLookup(UInt32 ChannelID)
        {
            return PassThruIoctl(ChannelID, 0x0B, 0, 0);
        }

        /// <summary>
        /// A 4-byte block receives the reading from ioctl 0x03, which is returned through Voltage.
        /// </summary>
        public static unsafe UInt32 ReadBatteryVoltage(UInt32 ChannelID, out UInt32 Voltage)
        {
            // No input is needed, so the input address is zero; freeing it afterwards does
            // nothing.
            IntPtr pInput = IntPtr.Zero;
            IntPtr pOutput = Marshal.AllocHGlobal(4);
            UInt32 ret_Value = PassThruIoctl(ChannelID, 0x03, (UInt32)(Int32)pInput, (UInt32)(Int32)pOutput);
            Voltage = (UInt32)Marshal.PtrToStructure(pOutput, typeof(UInt32));
            Marshal.FreeHGlobal(pOutput);
            Marshal.FreeHGlobal(pInput);
            return ret_Value;
        }
#endregion

    }
}
