using System;
using System.Runtime.InteropServices;
using DNSTools;

namespace VRModuleLib.Dictation
{
     /// <summary>
     /// Holds the engine's COM objects and the EventHub as process-wide statics that are shared by
     /// every caller.
     /// </summary>
     class DnsShared
     {
          #region Dictate 2.5 interfaces
          // for static initializations
          private static DgnEngineControl _dnsEngineControl;
          private static DgnDictCustom _dnsDictEdit;
          private static DgnMicBtn _dnsMicBtn;
          private static DgnVoiceCmd _dnsVoiceCmd;

          // No need for reference counting here, the static initializor 
          // takes care of this
          private static EventHub _eventHub;
          #endregion


          #region Dictation interfaces II

          /// <summary>
          /// Each COM object is created only if it is null, so repeated calls reuse the live
          /// instances. The EventHub, however, is replaced on every call, which drops its
          /// subscribers.
          /// </summary>
          public static void Create()
          {
               if (_dnsEngineControl == null)
               {
                    // Creating by CLSID binds late to whichever engine is registered on the
                    // machine, so a missing registration throws here.
                    _dnsEngineControl = (DgnEngineControl)CreateFromCLSID(new Guid("DE2DB781-BE83-11D1-A572-006008AAC4E2"));
               }


               if (_dnsDictEdit == null)
               {
                    _dnsDictEdit = (DgnDictCustom)CreateFromCLSID(new Guid("A0E850E3-91DB-11D1-96DC-0080C72FD13C"));
               }

               if (_dnsMicBtn == null)
               {
                    _dnsMicBtn = (DgnMicBtn)CreateFromCLSID(new Guid("9A809F62-4A46-11D1-A48F-00A024A3A678"));
               }

               // has to be for both
               if (_dnsVoiceCmd == null)
               {
                    _dnsVoiceCmd = (DgnVoiceCmd)CreateFromCLSID(new Guid("607FC1B2-70AE-11D1-A49F-00A024A3A678"));
               }

               // Create the event hub
               _eventHub = new EventHub();
               _eventHub.RegisterEvents();
          }

          /// <summary>
          /// Creates the object of the class registered for the CLSID. Where no class is registered
          /// (no COM on the machine), the class of this assembly whose Guid is the CLSID is used.
          /// </summary>
          private static object CreateFromCLSID(Guid clsid)
          {
               Type comType = Type.GetTypeFromCLSID(clsid);
               if (comType == null)
                    comType = Array.Find(typeof(DnsShared).Assembly.GetTypes(), t => t.IsClass && t.GUID == clsid);
               return Activator.CreateInstance(comType);
          }

          #region Accessors

          public static DNSTools.IDgnMicBtn DNSMicBtnInterface
          {
               get
               {
                    return _dnsMicBtn;
               }
          }
          /// <summary>
          /// Returns the same object as DNSMicBtn, typed through its events interface so callers
          /// can attach mic-button handlers.
          /// </summary>
          public static DNSTools._DDgnMicBtnEvents_Event DNSMicBtnEvent
          {
               get
               {
                    return _dnsMicBtn;
               }
          }
          public static DgnEngineControl DNSEngineControl
          {
               get
               {
                    return _dnsEngineControl;
               }
          }
          public static DgnDictCustom DNSDictEdit
          {
               get
               {
                    return _dnsDictEdit;
               }
          }
          public static DgnMicBtn DNSMicBtn
          {
               get
               {
                    return _dnsMicBtn;
               }
          }
          public static DgnVoiceCmd DNSVoiceCmd
          {
               get
               {
                    return _dnsVoiceCmd;
               }
          }

          public static EventHub EventHub
          {
               get
               {
                    return _eventHub;
               }
          }
          #endregion

          /// <summary>
          /// On dispose, release the DNS Com objects
          /// (released through the use of the Marshal.FinalReleaseComObject routine).
          /// </summary>
          public static void Dispose()
          {
               try
               {
                    if (_dnsMicBtn != null)
                    {
                         // marshal by value object
                         Marshal.FinalReleaseComObject(_dnsMicBtn);
                    }

                    if (_dnsDictEdit != null)
                    {
                         // marshal by ref object
                         Marshal.FinalReleaseComObject(_dnsDictEdit);
                    }

                    if (_dnsEngineControl != null)
                    {
                         // marshal by ref object
                         Marshal.FinalReleaseComObject(_dnsEngineControl);
                    }

                    if (_dnsVoiceCmd != null)
                    {
                         Marshal.FinalReleaseComObject(_dnsVoiceCmd);
                    }

                    // The collect and finalizer wait run any outstanding wrapper finalizers before
                    // the fields are cleared.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                    // Fields are reset only if every release succeeds; if one throws, the later
                    // fields keep references to the objects already released.
                    _dnsMicBtn = null;
                    _dnsDictEdit = null;
                    _dnsEngineControl = null;
                    _dnsVoiceCmd = null;
               }
               catch (Exception oException)
               {
                    VRLog.Output(VRLog.LogType.Error, "DnsShared", "Dispose", oException.Message);
               }
          }

          //Dispose Only Mic & Editor Interface
          public static void DisposePartial()
          {
               try
               {
                    if (_dnsMicBtn != null)
                    {
                         // marshal by value object
                         Marshal.FinalReleaseComObject(_dnsMicBtn);
                    }

                    if (_dnsDictEdit != null)
                    {
                         // marshal by ref object
                         Marshal.FinalReleaseComObject(_dnsDictEdit);
                    }

                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                    _dnsMicBtn = null;
                    _dnsDictEdit = null;
               }
               catch (Exception oException)
               {
                    VRLog.Output(VRLog.LogType.Error, "DnsShared", "Dispose", oException.Message);
               }
          }

          /// <summary>
          /// This function is used to Release Mic and Engine object at the time of Engine restart
          /// At the time of restart as Series not supports, its releasing Engine object and Nirvana
          /// object throughs "RemotingException"
          /// This function is to remove above exceptions at the runtime
          /// </summary>
          public static void ReleaseEngine()
          {
               try
               {
                    if (_dnsMicBtn != null)
                    {
                         // marshal by value object
                         Marshal.FinalReleaseComObject(_dnsMicBtn); // Used to call external free-threaded objects
                    }

                    if (_dnsDictEdit != null)
                    {
                         // marshal by ref object
                         Marshal.FinalReleaseComObject(_dnsDictEdit);
                    }

                    if (_dnsEngineControl != null)
                    {
                         // marshal by ref object
                         Marshal.FinalReleaseComObject(_dnsEngineControl);
                    }

                    _dnsMicBtn = null;
                    _dnsDictEdit = null;
                    _dnsEngineControl = null;
               }
               catch (Exception oException)
               {
                    VRLog.Output(VRLog.LogType.Error, "DnsShared", "Dispose", oException.Message);
               }
          }

          /// <summary>
          /// This function is to Release Editor & Mic references.
          /// </summary>
          public static void DisposeEditor()
          {
               try
               {
                    // Event handlers are unregistered before the objects that raise them are
                    // released.
                    if (_eventHub != null)
                         _eventHub.UnRegisterEvents();

                    if (_dnsMicBtn != null)
                    {
                         // marshal by value object
                         Marshal.FinalReleaseComObject(_dnsMicBtn);
                    }

                    if (_dnsDictEdit != null)
                    {
                         // marshal by ref object
                         Marshal.FinalReleaseComObject(_dnsDictEdit);
                    }

                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                    _dnsMicBtn = null;
                    _dnsDictEdit = null;
               }
               catch (Exception oException)
               {
                    VRLog.Output(VRLog.LogType.Error, "DnsShared", "Dispose", oException.Message);
               }
          }

          #endregion
     }
}
