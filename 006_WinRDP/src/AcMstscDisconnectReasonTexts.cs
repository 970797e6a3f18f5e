/*
 * Maps an integer disconnect reason from the RDP ActiveX control to a message plus a width and
 * height. GetText casts the number to AxMstscDisconnectReasonCodes and switches on it. Two codes
 * get their own sentence, a long list of network, security, licensing and credential codes share
 * one checklist message, and anything else falls to a generic text. Each call builds a new result
 * object, so a caller that changes the result does not affect later calls.
 */
using System;
using System.Linq;

namespace WinRDP
{
    // Defined in the MSTSC ocx:
    // https://msdn.microsoft.com/en-us/library/aa380864.aspx
    internal static class AcMstscDisconnectReasonTexts
    {
        // Get message from Microsoft pages depending on a reason
        public static AcMstscDisconnectReasonTextRes GetText(int discReason)
        {

            // Casting an int to an enum never fails in C#, so a number with no named member still
            // gets past this line and is handled by the default branch.
            AxMstscDisconnectReasonCodes discReasonCode = (AxMstscDisconnectReasonCodes)discReason;

            // Each branch pairs its text with its own Width and Height, and longer texts carry
            // larger values: 510 by 110 for the long single sentence, 100 by 60 for the two-word
            // fallback.
            switch (discReasonCode)
            {
                // Each matching case returns at once, so no break statements are needed and no
                // case falls through after its return.
                case AxMstscDisconnectReasonCodes.Remote_By_User:
                    return new AcMstscDisconnectReasonTextRes()
                    {
                        Text = "You were disconnected because another user connected using the same account.",
                        Width = 510,
                        Height = 110
                    };
                case AxMstscDisconnectReasonCodes.By_Server:
                    return new AcMstscDisconnectReasonTextRes()
                    {
                        Text = "You were disconnected by the destination machine.",
                        Width = 350,
                        Height = 110
                    };
                // Every code from here down to the return shares one result. Adding a code to this
                // list gives it the checklist text, and removing one sends it to the default
                // branch unless it gets its own case.
                case AxMstscDisconnectReasonCodes.DNS_Lookup_Failed:
                case AxMstscDisconnectReasonCodes.Out_Of_Memory:
                case AxMstscDisconnectReasonCodes.Connection_Timed_Out:
                case AxMstscDisconnectReasonCodes.Socket_Connect_Failed:
                case AxMstscDisconnectReasonCodes.Out_Of_Memory2:
                case AxMstscDisconnectReasonCodes.Host_Not_Found:
                case AxMstscDisconnectReasonCodes.Winsock_Send_Failed:
                case AxMstscDisconnectReasonCodes.Out_Of_Memory3:
                case AxMstscDisconnectReasonCodes.Invalid_IPAddr:
                case AxMstscDisconnectReasonCodes.Socket_Recv_Failed:
                case AxMstscDisconnectReasonCodes.Invalid_Security_Data:
                case AxMstscDisconnectReasonCodes.Internal_Error:
                case AxMstscDisconnectReasonCodes.Invalid_Encryption:
                case AxMstscDisconnectReasonCodes.DNS_Lookup_Failed2:
                case AxMstscDisconnectReasonCodes.Get_Host_By_Name_Failed:
                case AxMstscDisconnectReasonCodes.Invalid_Server_Security_Info:
                case AxMstscDisconnectReasonCodes.Timer_Error:
                case AxMstscDisconnectReasonCodes.Timeout_Occurred:
                case AxMstscDisconnectReasonCodes.Server_Certificate_Unpack_Err:
                case AxMstscDisconnectReasonCodes.Invalid_IP:
                case AxMstscDisconnectReasonCodes.SSL_Err_Logon_Failure:
                case AxMstscDisconnectReasonCodes.Licensing_Failed:
                case AxMstscDisconnectReasonCodes.At_Client_Winsock_FD_Close:
                case AxMstscDisconnectReasonCodes.Internal_Security_Error:
                case AxMstscDisconnectReasonCodes.Licensing_Timeout:
                case AxMstscDisconnectReasonCodes.Internal_Security_Error2:
                case AxMstscDisconnectReasonCodes.Encryption_Error:
                case AxMstscDisconnectReasonCodes.Decryption_Error:
                case AxMstscDisconnectReasonCodes.Client_Decompression_Error:
                case AxMstscDisconnectReasonCodes.SSL_Err_No_Such_User:
                case AxMstscDisconnectReasonCodes.SSL_Err_Account_Disabled:
                case AxMstscDisconnectReasonCodes.SSL_Err_Account_Restriction:
                case AxMstscDisconnectReasonCodes.SSL_Err_Account_Locked_Out:
                case AxMstscDisconnectReasonCodes.SSL_Err_Account_Expired:
                case AxMstscDisconnectReasonCodes.SSL_Err_Password_Expired:
                case AxMstscDisconnectReasonCodes.SSL_Err_Password_Must_Change:
                case AxMstscDisconnectReasonCodes.SSL_Err_Delegation_Policy:
                case AxMstscDisconnectReasonCodes.SSL_Err_Policy_NTLM_Only:
                case AxMstscDisconnectReasonCodes.SSL_Err_No_Authenticating_Authority:
                case AxMstscDisconnectReasonCodes.SSL_Err_Cert_Expired:
                case AxMstscDisconnectReasonCodes.SSL_Err_Smartcard_Wrong_Pin:
                case AxMstscDisconnectReasonCodes.SSL_Err_Smartcard_Card_Blocked:
                case AxMstscDisconnectReasonCodes.SSL_Err_Fresh_Cred_Required_By_Server:
                    // The text is six lines joined with Environment.NewLine: the first sentence, a
                    // blank line, the heading and three checks indented by two spaces. The taller
                    // Height of 190 goes with these six lines.
                    return new AcMstscDisconnectReasonTextRes()
                    {
                        Text = "Various reason for not being disconnected."
                        + Environment.NewLine + Environment.NewLine
                        + "Points to check:"
                        + Environment.NewLine
                        + "  Is connection information correct."
                        + Environment.NewLine
                        + "  Is the machine available on network."
                        + Environment.NewLine
                        + "  Is Remote Desktop enabled on the machine.",
                        Width = 320,
                        Height = 190
                    };
                // Reached by any code not named above, including values that have no member in the
                // enum.
                default:
                    return new AcMstscDisconnectReasonTextRes()
                    {
                        Text = "Unknown error",
                        Width = 100,
                        Height = 60
                    };
            }
        }
    }
}
