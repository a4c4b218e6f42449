/*
 * Mutes and restores the system recording level by saving the current volumes and writing zero,
 * then writing the saved values back. It chooses one of two mechanisms at construction, based on
 * the OS version. On NT versions above 5 it delegates to a VistaMicrophone. Otherwise it
 * enumerates the mixer lines of every recording device, stores each line's device, name and
 * volume, and zeroes the line. The Mute setter is the only entry point, and failures in setup and
 * muting are logged through VRLog rather than rethrown.
 */
using System;
using System.Collections.Generic;
using MuteMicCSharp;


namespace VRModuleLib.Dictation
{
     public class SystemMicImpl : ISystemMicrophone, IDisposable
     {
          #region Variables

          private Mixers _mxMixers;
          private MixerLines _mxLines;
          private VistaMicrophone _vistaMicrophone;
          private bool _bOSWindowsXp = true;
          private bool _bMuted;

          #endregion

          #region Constructor

          /// <summary>
          /// The OS check must run first, because the flag it sets picks which initializer runs.
          /// Only one of the two mechanisms is ever set up.
          /// </summary>
          public SystemMicImpl()
          {
               GetOSInfo();
               if (_bOSWindowsXp)
                    InitMixerControls();
               else
                    InitVistaMicrophone();
          }

          /// <summary>
          /// Setting true saves the current levels and mutes; setting false restores them. A true
          /// set while already muted keeps the levels saved before.
          /// </summary>
          public bool Mute
          {
               set { MuteMic(value); }
          }

          #endregion

          #region IDisposable Members

          public void Dispose()
          {
               CleanUp();
          }

          #endregion

          #region Private Methods

          private void GetOSInfo()
          {
               try
               {
                    OperatingSystem oOS = Environment.OSVersion;
                    Version osVersion = oOS.Version;
                    // Example: version 6.1 on NT gives Major 6, so the Vista path is used; 5.1
                    // keeps the default true and uses mixers. A non-NT platform, or an exception
                    // here, also leaves the XP path selected.
                    if (oOS.Platform == PlatformID.Win32NT && osVersion.Major > 5)
                         _bOSWindowsXp = false;
               }
               catch (Exception ex)
               {
                    VRLog.Output(VRLog.LogType.Error, "SystemMicImpl", "GetOSInfo", ex.Message);
               }
          }

          private void CleanUp()
          {
               // Nulling the field after disposing makes repeated Dispose calls do nothing.
               if (_vistaMicrophone != null)
               {
                    _vistaMicrophone.Dispose();
                    _vistaMicrophone = null;
               }
          }

          #endregion

          #region Handle Mic mute and unmute for XP Professional

          private void InitMixerControls()
          {
               try
               {
                    _mxMixers = new Mixers();
                    // The first pass only records device IDs. The second loop then builds a Mixers
                    // per device and reads its user lines after setting DeviceId.
                    DevID = new int[_mxMixers.Recording.Devices.Count];
                    int i = 0;
                    foreach (MixerDetail mixerDetail in _mxMixers.Recording.Devices)
                    {
                         DevID[i] = mixerDetail.DeviceId;
                         i++;
                    }

                    for (int iMixerDv = 0; iMixerDv < DevID.Length; iMixerDv++)
                    {
                         _mxMixers = new Mixers();
                         // Example: devices with IDs 0 and 2, each with two user lines, give four
                         // entries in _recordingLines. Each line keeps its Mixer, which supplies
                         // its device ID later.
                         _mxMixers.Recording.DeviceId = DevID[iMixerDv];
                         _mxLines = _mxMixers.Recording.UserLines;
                         foreach (var line in _mxLines)
                         {
                              if (line != null)
                              {
                                   MixerLine oLine = (MixerLine)line;
                                   _recordingLines.Add(oLine);
                              }
                         }
                    }
                    // One saved-detail slot per collected line, so the indexes match _recordingLines.
                    // The array is sized only once, so lines added later are not saved.
                    _savedLineVolumes = new mixerDetails[_recordingLines.Count];
               }
               catch (Exception ex)
               {
                    VRLog.Output(VRLog.LogType.Error, "SystemMicImpl", "InitMixerControls", ex.Message);
               }
          }

          private void MuteMic(bool bMute = true)
          {
               try
               {
                    // Muting again would save the zeroed levels over the ones to restore.
                    if (bMute && _bMuted)
                         return;

                    // Unmuting is not gated, so a false set always runs a restore, which on XP
                    // writes back whatever the saved slots hold.
                    if (_bOSWindowsXp)
                         MuteMicXp(bMute);
                    else
                         MuteMicVista(bMute);
                    _bMuted = bMute;
               }
               catch (Exception ex)
               {
                    VRLog.Output(VRLog.LogType.Error, "SystemMicImpl", "MuteMic", ex.Message);
               }
          }

          private void MuteMicXp(bool bMute = true)
          {
               try
               {
                    if (bMute)
                         StoreMicVolumeDetail();
                    else
                         RestoreMicVolumeDetail();
               }
               catch (Exception ex)
               {
                    VRLog.Output(VRLog.LogType.Error, "SystemMicImpl", "MuteMicXp", ex.Message);
               }
          }

          private void StoreMicVolumeDetail()
          {
               try
               {
                    // This indexes _savedLineVolumes by the _recordingLines position, which relies on
                    // both having the same length.
                    for (int i = 0; i < _recordingLines.Count; i++)
                    {
                         var line = _recordingLines[i];
                         // Fields are assigned straight into the array element. This works because
                         // an array element of a struct type is a variable; a List of structs
                         // would need a copy written back.
                         _savedLineVolumes[i]._iDeviceID = line.Mixer.DeviceId;
                         _savedLineVolumes[i]._sLineName = line.Name;
                         _savedLineVolumes[i]._iVolumeLevel = line.Volume;
                         line.Volume = 0;
                    }
               }
               catch (Exception ex)
               {
                    VRLog.Output(VRLog.LogType.Error, "SystemMicImpl", "StoreMicVolumeDetail", ex.Message);
               }
          }

          private void RestoreMicVolumeDetail()
          {
               try
               {
                    for (int i = 0; i < _recordingLines.Count; i++)
                    {
                         MixerLine oLine = _recordingLines[i];
                         // Lines are matched to saved slots by device ID and name, not by
                         // position. The inner loop does not stop at the first match, so if two
                         // slots match, the later slot's volume is the one left on the line.
                         for (int k = 0; k < _savedLineVolumes.Length; k++)
                         {
                              if (oLine.Mixer.DeviceId == _savedLineVolumes[k]._iDeviceID && oLine.Name == _savedLineVolumes[k]._sLineName)
                              {
                                   oLine.Volume = _savedLineVolumes[k]._iVolumeLevel;
                              }
                         }
                    }
               }
               catch (Exception ex)
               {
                    VRLog.Output(VRLog.LogType.Error, "SystemMicImpl", "RestoreMicVolumeDetail", ex.Message);
               }
          }

          //Containing System Microphone mixer line details for Windows XP
          struct mixerDetails
          {
               public int _iDeviceID;
               public string _sLineName;
               public int _iVolumeLevel;
          }

          private mixerDetails[] _savedLineVolumes;
          /// <summary>
          /// Recording device IDs found at setup, in enumeration order. Only InitMixerControls
          /// reads them.
          /// </summary>
          private int[] DevID;

          #endregion

          #region Recording lines whose volumes are stored for XP

          private readonly List<MixerLine> _recordingLines = new List<MixerLine>();

          #endregion

          #region Handle Mic mute and unmute for Vista Microphone

          private void InitVistaMicrophone()
          {
               try
               {
                    _vistaMicrophone = new VistaMicrophone();
                    _vistaMicrophone.Initialize();
               }
               catch (Exception ex)
               {
                    VRLog.Output(VRLog.LogType.Error, "SystemMicImpl", "InitVistaMicrophone", ex.Message);
               }
          }

          /// <summary>
          /// If InitVistaMicrophone failed, _vistaMicrophone is null here, and the resulting
          /// exception is logged by the catch below.
          /// </summary>
          private void MuteMicVista(bool bMute = true)
          {
               try
               {
                    if (bMute)
                         _vistaMicrophone.StoreMicVolume();
                    else
                         _vistaMicrophone.RestoreMicVolume();
               }
               catch (Exception ex)
               {
                    VRLog.Output(VRLog.LogType.Error, "SystemMicImpl", "MuteMicVista", ex.Message);
               }
          }


          #endregion


     }
}
