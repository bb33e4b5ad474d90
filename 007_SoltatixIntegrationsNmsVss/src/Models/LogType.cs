/*
 * Log event codes held by CurrentLog.Type, grouped by thousand. Application codes are in the
 * 1000s, device status codes from 2002, alarm-device codes from 3000 and scenario codes from 4000.
 * The numbers have gaps, e.g. 1006, 1007, 2003 and 2007 are not members, so a value inside a
 * block's range can still be undefined. Enum.IsDefined is the way to check a received number.
 */
namespace Soltatix.Integrations.NmsVss.Models;

internal enum LogType
{
    #region Application

    ApplicationOn = 1001,
    ApplicationOff = 1002,
    LocalUser = 1003,
    LocalUserOut = 1004,
    HardDrive = 1005,
    LoggingInError = 1008,
    AviExport = 1011,
    AviExportBroken = 1014,
    ConfigurationChanged = 1015,
    ServerStatus = 1020,
    ServerConfiguration = 1021,
    RemoteUser = 1022,
    Firewall = 1024,
    Panic = 1025,
    FileSavingError = 1026,
    FtpError = 1027,
    EmailError = 1028,
    ApplicationNotEnoughDiskSpace = 1029,

    #endregion

    #region Devices

    #region Status

    RecordStatus = 2002,
    DeviceMotionDetection = 2004,
    DeviceInput = 2005,
    DeviceOutput = 2006,
    DeviceNetworkState = 2009,
    DeviceNetworkLost = 2011,
    DeviceConfigurationChanged = 2012,
    DevicePlayback = 2017,
    StreamStatus = 2018,
    RecordConfiguration = 2019,
    RecordBaseError = 2020,
    DeviceRecordAttachDirectory = 2021,
    DeviceCameraStreamLost = 2022,
    DeviceCameraStreamLive = 2023,
    CameraSabotage = 2024,

    #endregion

    #region Alarms

    /// <summary>
    /// Unlike the application and status blocks, the alarm block starts exactly on its thousand.
    /// </summary>
    AlarmDevicePartitionState = 3000,
    AlarmDeviceAlarm = 3001,
    AlarmDeviceFault = 3002,
    AlarmDeviceZoneBypassChanged = 3003,
    AlarmDeviceCommandOutput = 3004,

    #endregion

    #region Scenarios

    EventScenarioConfig = 4000,
    EventScenarioState = 4001,
    ConfigurationBackup = 4002,

    #endregion

    #endregion
}
