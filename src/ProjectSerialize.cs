/*
 * Holds the device's configuration as one serializable object made of public fields, and builds a
 * full set of defaults for it. The constructor and InitializeData run the same sequence. First
 * come the scalar settings and members of resolution, restart and devicePars. Then sixteen zone
 * groups are built into alFieldSets, and finally sixteen case settings into caseset, of which only
 * the first is enabled. Each zone group gets twelve zero-filled arrays whose length is whatever
 * Program.iPointCount holds at the moment of the call. InitializeData replaces the collections
 * rather than clearing them, and leaves TrailFilter and every field that only has an initializer,
 * such as HandRails and the grid sizes, as they are.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

/// <summary>
/// 系统参数 类。
/// 该类用以保存系统参数
/// </summary>
namespace RALTAVEL
{
  /// <summary>
  /// When a formatter that honors [Serializable] writes this object, it stores every field. That
  /// means the types reached through them must be serializable too for a save to succeed: the
  /// FieldSet entries in the ArrayList, CaseSet, HandRail, Resolution, Restart and DevicePars.
  /// </summary>
  [Serializable]
  public class ProjectSerialize
  {
    /// <summary>
    /// Set only by this initializer; InitializeData does not touch it, so a reset keeps the current
    /// name.
    /// </summary>
    public string sDeviceDescription = "RALTAVEL";//设备名称

    /// <summary>
    /// Default 5 comes only from the initializer; neither the constructor body nor InitializeData
    /// assigns it, so a reset keeps whatever value is current.
    /// </summary>
    public double dRadiusDead = 5;//最小存储半径

    /// <summary>
    /// The two grid defaults differ by a factor of four (200 / 50 = 4). This class stores both but
    /// never converts one into the other, so changing one does not change the other.
    /// </summary>
    public int iGridWidth = 50;//默认栅格宽度
    /// <summary>
    /// Like iGridWidth, reset only by constructing a new object, not by InitializeData.
    /// </summary>
    public int iGridWidthReal = 200;//栅格实际尺寸

    /// <summary>
    ///雨雾模式值 0关闭，1抗噪，2，保留误差
    /// </summary>
    public int RainFogMode = 1;//雨雾模式

    /// <summary>
    /// 1近区，2，正常，3远区
    /// </summary>
    public int WorkMode = 2;//MaxDisMode模式
    /// <summary>
    /// Neither default routine assigns it, so InitializeData keeps its current value.
    /// </summary>
    public string ModelNumber = "";//型号
    /// <summary>
    /// Only iScanTtimes is assigned by the default routines, written in place on this field; other
    /// members of resolution keep their default values.
    /// </summary>
    public Resolution resolution;
    /// <summary>
    /// An untyped ArrayList stores each item as object, so readers have to cast entries back to
    /// FieldSet. Both default routines fill it with sixteen groups in order, so index 0 holds 区域组一
    /// and index 15 holds 区域组十六.
    /// </summary>
    public ArrayList alFieldSets;//场地
    /// <summary>
    /// Both routines set RestartLocal to 1 and bExternalMonitorActive to false; no other member is
    /// assigned here.
    /// </summary>
    public Restart restart;
    /// <summary>
    /// Has no initializer and is set to 0 by both routines.
    /// </summary>
    public int FilterDiameter;//滤波
    /// <summary>
    /// With the runtime formatters, this attribute lets a stream that lacks TrailFilter still be
    /// read without an error; the field is then left at 0.
    /// </summary>
    [OptionalField]
    public int TrailFilter;//拖尾去除
    /// <summary>
    /// Both routines assign a new ten-byte array of zeros, so the previous array object is dropped
    /// rather than cleared.
    /// </summary>
    public byte[] DetectZones;//安全有效链路选择
    /// <summary>
    /// The default routines set only MotorSpeed and AngleResolution on this member.
    /// </summary>
    public DevicePars devicePars;//激光头参数
    /// <summary>
    /// Its default 16 equals the number of zone groups both routines add to alFieldSets and the
    /// number of slots in caseset; it is not computed from either.
    /// </summary>
    public int iFieldCount = 16;//场地组设置个数
    /// <summary>
    /// Left at 0 by having no initializer, then set to 1 by both routines.
    /// </summary>
    public int EchoData;//回波数据选项
    /// <summary>
    /// 工况设置 16组
    /// </summary>
    public CaseSet[] caseset = new CaseSet[16];

    //缺陷界面下的押入和押出点坐标。
    public List<HandRail> HandRails = new List<HandRail>();

    /// <summary>
    /// Field initializers have already run when this body starts. So WorkMode and RainFogMode are
    /// set to values they already hold, and the caseset array from the initializer is replaced
    /// further down. BinaryFormatter-style deserialization does not call this constructor or run
    /// field initializers. A loaded object therefore holds only the stored values, and a field
    /// missing from the stream stays at its type default.
    /// </summary>
    public ProjectSerialize()
    {
      //调整参数
      WorkMode = 2;
      // The value is written straight into the resolution field; no Resolution instance is created
      // in this method before its member is set.
      resolution.iScanTtimes = 2;
      // RestartLocal and bExternalMonitorActive are the only restart settings given defaults; both
      // are set again in InitializeData.
      restart.RestartLocal = 1;
      restart.bExternalMonitorActive = false;
      // Same value as the initializer gives; restated here so the constructor's defaults match the
      // list in InitializeData.
      RainFogMode = 1;
      FilterDiameter = 0;
      // Set to 0 only here. InitializeData has no matching line, so after a reset TrailFilter
      // keeps whatever value it had before.
      TrailFilter = 0;
      EchoData = 1; // 初始化回波数据为第一次回波
      // MotorSpeed 25 and AngleResolution 0.12 are the two device parameters given defaults;
      // InitializeData sets the same pair.
      devicePars.MotorSpeed = 25;
      devicePars.AngleResolution = 0.12;
      // Ten zero bytes. The length 10 is fixed here and does not follow the sixteen zone groups or
      // the sixteen cases.
      DetectZones = new byte[10];
      //场地设置
      FieldSet fs;
      // Every one of the sixteen groups is built the same way: a new FieldSet, a name, then twelve
      // new arrays (six PointF, six int), so no two groups share storage for any zone.
      fs = new FieldSet();
      fs.field_Name = "区域组一";
      // All twelve arrays of a group have the same length, Program.iPointCount. One index is
      // therefore valid in every one of them, and with a count of 0 they are all empty.
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      // The int arrays are numbered 1 to 3 like the point arrays and start as all zeros.
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      // The list is created after the first group is built but before the first Add, so it always
      // starts from group one. Any groups already in the field are discarded with the old list.
      alFieldSets = new ArrayList();
      // Add appends, so the order of these blocks fixes each group's index: 区域组一 at 0, 区域组二 at 1,
      // and so on.
      alFieldSets.Add(fs);
      // Assigning a new FieldSet to fs before filling it means the settings for the next group do
      // not touch the entry already added.
      fs = new FieldSet();
      fs.field_Name = "区域组二";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组三";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组四";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组五";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组六";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      // Group seven, index 6; built with the same twelve allocations as the groups before it.
      fs = new FieldSet();
      fs.field_Name = "区域组七";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组八";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组九";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组十";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组十一";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      // Group twelve. The sixteen blocks differ only in the name string. A change to the array
      // layout has to be made in every block here and again in InitializeData.
      fs = new FieldSet();
      fs.field_Name = "区域组十二";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组十三";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组十四";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组十五";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      // Last group, index 15; after the Add on the line below the list holds sixteen entries,
      // matching iFieldCount.
      fs = new FieldSet();
      fs.field_Name = "区域组十六";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      //工况设置初始化
      caseset = new CaseSet[16];
      //设置第一组为默认开启
      caseset[0].bEnabled = true;//是否启用场地组
      // Case 0 is the only enabled case, and all four selectors bZ1 to bZ4 hold 3. The array from
      // the field initializer was replaced just above, so this is the second 16-slot allocation
      // made during construction.
      caseset[0].bZ1 = 3;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[0].bZ2 = 3;
      caseset[0].bZ3 = 3;
      caseset[0].bZ4 = 3;

      // Cases 1 through 15 are written out one block at a time with the same values; only the
      // index changes between blocks.
      caseset[1].bEnabled = false;//是否启用场地组
      caseset[1].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[1].bZ2 = 0;
      caseset[1].bZ3 = 0;
      caseset[1].bZ4 = 0;

      caseset[2].bEnabled = false;//是否启用场地组
      caseset[2].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[2].bZ2 = 0;
      caseset[2].bZ3 = 0;
      caseset[2].bZ4 = 0;

      caseset[3].bEnabled = false;//是否启用场地组
      caseset[3].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[3].bZ2 = 0;
      caseset[3].bZ3 = 0;
      caseset[3].bZ4 = 0;

      caseset[4].bEnabled = false;//是否启用场地组
      caseset[4].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[4].bZ2 = 0;
      caseset[4].bZ3 = 0;
      caseset[4].bZ4 = 0;

      caseset[5].bEnabled = false;//是否启用场地组
      caseset[5].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[5].bZ2 = 0;
      caseset[5].bZ3 = 0;
      caseset[5].bZ4 = 0;

      caseset[6].bEnabled = false;//是否启用场地组
      caseset[6].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[6].bZ2 = 0;
      caseset[6].bZ3 = 0;
      caseset[6].bZ4 = 0;

      // A disabled case still carries selector values. Here they are 0, so enabling case 7 later
      // without setting bZ1 to bZ4 leaves it at 0 rather than 3.
      caseset[7].bEnabled = false;//是否启用场地组
      caseset[7].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[7].bZ2 = 0;
      caseset[7].bZ3 = 0;
      caseset[7].bZ4 = 0;

      caseset[8].bEnabled = false;//是否启用场地组
      caseset[8].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[8].bZ2 = 0;
      caseset[8].bZ3 = 0;
      caseset[8].bZ4 = 0;

      caseset[9].bEnabled = false;//是否启用场地组
      caseset[9].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[9].bZ2 = 0;
      caseset[9].bZ3 = 0;
      caseset[9].bZ4 = 0;

      caseset[10].bEnabled = false;//是否启用场地组
      caseset[10].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[10].bZ2 = 0;
      caseset[10].bZ3 = 0;
      caseset[10].bZ4 = 0;

      caseset[11].bEnabled = false;//是否启用场地组
      caseset[11].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[11].bZ2 = 0;
      caseset[11].bZ3 = 0;
      caseset[11].bZ4 = 0;

      caseset[12].bEnabled = false;//是否启用场地组
      caseset[12].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[12].bZ2 = 0;
      caseset[12].bZ3 = 0;
      caseset[12].bZ4 = 0;

      caseset[13].bEnabled = false;//是否启用场地组
      caseset[13].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[13].bZ2 = 0;
      caseset[13].bZ3 = 0;
      caseset[13].bZ4 = 0;

      caseset[14].bEnabled = false;//是否启用场地组
      caseset[14].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[14].bZ2 = 0;
      caseset[14].bZ3 = 0;
      caseset[14].bZ4 = 0;

      // Case 15 is the last slot: the array has exactly 16 elements, so an index of 16 or more
      // throws IndexOutOfRangeException.
      caseset[15].bEnabled = false;//是否启用场地组
      caseset[15].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[15].bZ2 = 0;
      caseset[15].bZ3 = 0;
      caseset[15].bZ4 = 0;
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitializeData()
    {
      //调整参数
      WorkMode = 2;
      // Resets an existing object to the constructor's defaults, with WorkMode set on the line
      // above. It leaves out TrailFilter, HandRails, the device name, the dead radius, both grid
      // sizes, ModelNumber and iFieldCount, which keep their current values.
      resolution.iScanTtimes = 2;
      restart.RestartLocal = 1;
      restart.bExternalMonitorActive = false;
      RainFogMode = 1;
      FilterDiameter = 0;
      // Same value the constructor uses; anything else stored in EchoData is overwritten.
      EchoData = 1; // 初始化回波数据为第一次回波
      devicePars.MotorSpeed = 25;
      devicePars.AngleResolution = 0.12;
      // A new ten-byte array replaces the current one, so detection choices made before the call
      // are lost.
      DetectZones = new byte[10];
      //场地设置
      FieldSet fs;
      // The zone groups are rebuilt from scratch rather than zeroed in place, with the same names
      // and array sizes as in the constructor.
      fs = new FieldSet();
      fs.field_Name = "区域组一";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      // A fresh ArrayList replaces the old one. Code still holding a reference to the previous
      // list keeps seeing the old groups, and none of their contents is carried into the new list.
      alFieldSets = new ArrayList();
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组二";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      // Group two lands at index 1; as in the constructor, insertion order alone decides each
      // index.
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组三";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组四";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组五";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组六";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组七";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组八";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组九";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      // Group ten. These names are literal copies of those in the constructor. Editing one list of
      // names without the other makes a new object and a reset object differ.
      fs = new FieldSet();
      fs.field_Name = "区域组十";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组十一";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组十二";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组十三";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      // Group thirteen, index 12; its arrays are sized from Program.iPointCount as read now, which
      // can differ from the size used when the object was built.
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组十四";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      fs = new FieldSet();
      fs.field_Name = "区域组十五";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      // Last group; after its Add the new list holds sixteen entries again, whatever count the old
      // list had.
      fs = new FieldSet();
      fs.field_Name = "区域组十六";
      fs.pfProtectZone1 = new PointF[Program.iPointCount];
      fs.pfProtectZone2 = new PointF[Program.iPointCount];
      fs.pfProtectZone3 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
      fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
      fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
      fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
      fs.AllPolarRadiuss1 = new int[Program.iPointCount];
      fs.AllPolarRadiuss2 = new int[Program.iPointCount];
      fs.AllPolarRadiuss3 = new int[Program.iPointCount];
      alFieldSets.Add(fs);
      //工况设置初始化
      caseset = new CaseSet[16];
      //设置第一组为默认开启
      caseset[0].bEnabled = true;//是否启用场地组
      // caseset has just been replaced by a new 16-slot array, so case settings made before the
      // call are lost. Only case 0 comes back enabled, with all four selectors at 3.
      caseset[0].bZ1 = 3;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[0].bZ2 = 3;
      caseset[0].bZ3 = 3;
      caseset[0].bZ4 = 3;

      // Cases 1 to 15 return to disabled with every selector 0, repeating the constructor's values
      // block by block.
      caseset[1].bEnabled = false;//是否启用场地组
      caseset[1].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[1].bZ2 = 0;
      caseset[1].bZ3 = 0;
      caseset[1].bZ4 = 0;

      caseset[2].bEnabled = false;//是否启用场地组
      caseset[2].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[2].bZ2 = 0;
      caseset[2].bZ3 = 0;
      caseset[2].bZ4 = 0;

      caseset[3].bEnabled = false;//是否启用场地组
      caseset[3].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[3].bZ2 = 0;
      caseset[3].bZ3 = 0;
      caseset[3].bZ4 = 0;

      caseset[4].bEnabled = false;//是否启用场地组
      caseset[4].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[4].bZ2 = 0;
      caseset[4].bZ3 = 0;
      caseset[4].bZ4 = 0;

      caseset[5].bEnabled = false;//是否启用场地组
      caseset[5].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[5].bZ2 = 0;
      caseset[5].bZ3 = 0;
      caseset[5].bZ4 = 0;

      caseset[6].bEnabled = false;//是否启用场地组
      caseset[6].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[6].bZ2 = 0;
      caseset[6].bZ3 = 0;
      caseset[6].bZ4 = 0;

      caseset[7].bEnabled = false;//是否启用场地组
      caseset[7].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[7].bZ2 = 0;
      caseset[7].bZ3 = 0;
      caseset[7].bZ4 = 0;

      caseset[8].bEnabled = false;//是否启用场地组
      caseset[8].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[8].bZ2 = 0;
      caseset[8].bZ3 = 0;
      caseset[8].bZ4 = 0;

      // Case 9, index 9; like every case after 0 it is reset to disabled with zero selectors.
      caseset[9].bEnabled = false;//是否启用场地组
      caseset[9].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[9].bZ2 = 0;
      caseset[9].bZ3 = 0;
      caseset[9].bZ4 = 0;

      caseset[10].bEnabled = false;//是否启用场地组
      caseset[10].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[10].bZ2 = 0;
      caseset[10].bZ3 = 0;
      caseset[10].bZ4 = 0;

      caseset[11].bEnabled = false;//是否启用场地组
      caseset[11].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[11].bZ2 = 0;
      caseset[11].bZ3 = 0;
      caseset[11].bZ4 = 0;

      caseset[12].bEnabled = false;//是否启用场地组
      caseset[12].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[12].bZ2 = 0;
      caseset[12].bZ3 = 0;
      caseset[12].bZ4 = 0;

      caseset[13].bEnabled = false;//是否启用场地组
      caseset[13].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[13].bZ2 = 0;
      caseset[13].bZ3 = 0;
      caseset[13].bZ4 = 0;

      caseset[14].bEnabled = false;//是否启用场地组
      caseset[14].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[14].bZ2 = 0;
      caseset[14].bZ3 = 0;
      caseset[14].bZ4 = 0;

      caseset[15].bEnabled = false;//是否启用场地组
      // Last case, index 15; its four selectors are reset together with bEnabled on the line
      // above.
      caseset[15].bZ1 = 0;//对应场地组 z1.z2.z3.z4 使用场地组的4，3，2，1
      caseset[15].bZ2 = 0;
      caseset[15].bZ3 = 0;
      // After this line the object matches a newly built one in every field both routines assign.
      // TrailFilter and the initializer-only fields can still differ.
      caseset[15].bZ4 = 0;
    }

  }
}
