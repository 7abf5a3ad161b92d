namespace OBMEVAN.Data.Model.PullSDK;

/// <summary>
/// SDK事件处理模型
/// </summary>
/// <param name="Score"></param>
public delegate void STD_FingerFeature(int Score);

/// <summary>
/// SDK事件处理模型
/// </summary>
/// <param name="EnrollNumber">用户登记号码</param>
/// <param name="FingerIndex">注册的指纹指标,0或者1,表示左手食指,右手食指</param>
/// <param name="ActionResult">操作执行结果,0表示成功,表示登记成功,其他值表示登记失败</param>
/// <param name="TemplateLength">操作结果，成功则返回现在指纹数据长度，1024，失败为-1</param>
public delegate void STD_OnEnrollFinger(string EnrollNumber, int FingerIndex, int ActionResult, int TemplateLength);

/// <summary>
/// SDK事件处理模型
/// </summary>
/// <param name="sender"></param>
/// <param name="RTLog"></param>
public delegate void STD_RTEventHandler(object sender, ObjRTLogInfo RTLog);
