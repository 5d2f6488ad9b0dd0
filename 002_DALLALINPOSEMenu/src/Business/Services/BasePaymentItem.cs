/*
 * Models one payment line of a consumption as a family of serializable payment items.
 * BasePaymentItem holds the amounts, the pattern configuration and the identifiers, checks that
 * the face amount covers the paid amount, and turns itself into a ConsumptionPaymentInfo record.
 * Each subclass adds a check that the configured pattern type, and for most the third-party type,
 * matches that class. The static Create picks a subclass by building its type name from those two
 * types and instantiating it by reflection. Sales income is chosen by PatternInfo.PaymentProperty,
 * and the voucher and groupon items take the ticket's sold amount as principal.
 */
using System;
using System.Threading.Tasks;
using DALLALIN.RMS.Common;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.RMS.BusinessLogicCommon.Models;
using DALLALIN.POS.EMenu.Models.Interfaces;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.POS.EMenu.Business.Apis;

namespace DALLALIN.POS.EMenu.Business.Services;

#region 支付条目基类

[Serializable]
public abstract class BasePaymentItem : IPaymentItem
{
	/// <summary>
	/// Read only by GrouponPaymentItem.GetTickets, where true makes it try ROMDataCache before the
	/// online ticket API; defaults to false.
	/// </summary>
	protected bool LoadROMDataFromCache = false;
	/// <summary>
	/// Starts as an empty string, so CreatePaymentInfo copies an empty remark rather than null when
	/// none was set.
	/// </summary>
	private string _remark = string.Empty;

	/// <summary>
	/// 支付方式名称
	/// </summary>
	public string Name { get; set; }

	/// <summary>
	/// 支付方式配置信息
	/// </summary>
	public PaymentPatternInfo PatternInfo { get; set; }

	/// <summary>
	/// 支付 应收金额
	/// </summary>
	public virtual decimal FaceAmount { get; set; }

	/// <summary>
	/// 支付 实收金额
	/// </summary>
	public decimal Amount { get; set; }

	/// <summary>
	/// 流水号（有第三方返回、兑换券、会员卡...）
	/// </summary>
	public long PaymentId { get; set; }

	/// <summary>
	/// 付款时间
	/// </summary>
	public DateTime CreatedOn { get; set; }

	/// <summary>
	/// 付款人
	/// </summary>
	public int CreatedBy { get; set; }

	/// <summary>
	/// 兑换券券号
	/// </summary>
	public int TicketId { get; set; }

	/// <summary>
	/// 是否线上支付 1.是，2.否 默认为线下支付
	/// 预点单后用于请求扫码时传参
	/// </summary>
	public int IsFromOnline { get; set; }

	/// <summary>
	/// 这个订单的线上支付id
	/// </summary>
	public int OnlinePayOrderId { get; set; }

	/// <summary>
	/// 消费id
	/// </summary>
	public long ConsumptionId { get; set; }

	/// <summary>
	/// 获取POS成交金额,销售收入
	/// </summary>
	public decimal SaleIncome { get; set; }

	/// <summary>
	/// 兑换券等实际抵扣的金额
	/// </summary>
	public decimal PrincipalAmount { get; set; }

	/// <summary>
	/// 是否为存酒支付(仅付款完成调取后台支付接口时，需要该值，如果代金券，绑卡，兑换券赠送几个酒水，这个需要界面上传或该方法返回一个微酒水的数据集)
	/// </summary>
	public bool IsDeposit { get; set; }

	/// <summary>
	/// 找零金额
	/// </summary>
	public virtual decimal ChangeAmount
	{
		get
		{
			// No change is given when the pattern is missing or its IsChange flag is 0.
			if (PatternInfo == null || PatternInfo.IsChange == 0) { return 0.00m; }

			// Example: FaceAmount 100 and Amount 85.50 give 14.50; an Amount equal to or above
			// FaceAmount gives 0.00.
			decimal change = FaceAmount - Amount;
			if (change <= decimal.Zero)
			{
				return 0.00m;
			}
			else
			{
				return change.ToFixed(2);
			}
		}
	}

	/// <summary>
	/// 备注
	/// </summary>
	public virtual string Remark
	{
		get
		{
			return _remark;
		}
		set
		{
			_remark = value;
		}
	}

	/// <summary>
	/// 固定展示票号
	/// </summary>
	public uint FixedTicketNumber { get; set; }

	/// <summary>
	/// 越权申请人
	/// </summary>
	public int AuthorUserId { get; set; }

	/// <summary>
	/// 支付方式类型
	/// </summary>
	public PaymentPatternType PatternType
	{
		get
		{
			// Throws instead of returning a default, so every subclass Validate that reads
			// PatternType fails with a MessageException when PatternInfo is unset.
			if (PatternInfo == null)
			{
				throw new MessageException("未获取到付款方式");
			}
			// A plain int cast: a value with no enum member passes through and then matches none
			// of the subclass type checks.
			return (PaymentPatternType)PatternInfo.PaymentPatternType;
		}
	}

	#region 方法

	/// <summary>
	/// 验证金额是否正确
	/// </summary>
	public virtual void Validate()
	{
		// An equal face and paid amount passes; for example, face 50 with paid 60 throws.
		if (FaceAmount < Amount)
		{
			throw new MessageException("支付面额不能小于实际支付金额。");
		}
	}

	/// <summary>
	/// 创建付款（消费付款明细）
	/// </summary>
	/// <returns></returns>
	public virtual ConsumptionPaymentInfo CreatePaymentInfo()
	{
		// Income follows PaymentProperty: 2 gives 0, 3 takes the SaleIncome already set on the
		// item, and any other value takes Amount. For example, Amount 50 with property 2 records
		// 0. PatternInfo must be non-null here.
		decimal saleIncome = this.Amount;
		if (this.PatternInfo.PaymentProperty == 2)
		{
			saleIncome = 0;
		}
		else if (this.PatternInfo.PaymentProperty == 3)
		{
			saleIncome = this.SaleIncome;
		}

		// ActuallyPayMoney holds FaceAmount passed through ToFixed(2), while PaymentMoney keeps
		// Amount as is. ChangeMoney and the member ids are 0 here, and a non-positive PaymentId is
		// stored as 0. Subclasses overwrite fields after calling this.
		return new ConsumptionPaymentInfo()
		{
			ActuallyPayMoney = this.FaceAmount.ToFixed(2),
			Authorizer = this.AuthorUserId,
			ChangeMoney = 0,
			ConsumptionId = this.ConsumptionId,
			CreatedBy = this.CreatedBy,
			CreatedOn = this.CreatedOn,
			IsInvoice = this.PatternInfo.IsInvoice,
			MemberCardId = 0,
			MemberId = 0,
			PaymentId = this.PaymentId > 0 ? this.PaymentId : 0,
			PaymentMoney = this.Amount,
			PaymentTypeId = this.PatternInfo.PaymentPatternId,
			Remark = this.Remark,
			StatusCode = 1,
			SaleIncome = saleIncome,
			IsFromOnline = IsFromOnline,
			OnlinePayOrderId = OnlinePayOrderId,
			PrincipalAmount = PrincipalAmount,
			FixedTicketNumber = this.FixedTicketNumber,
			TicketId = this.TicketId
		};
	}

	/// <summary>
	/// 创建支付条目
	/// </summary>
	/// <param name="patternType"></param>
	/// <returns></returns>
	public static IPaymentItem Create(PaymentPatternType patternType, int thirdPaymentType)
	{
		// For third-party docking the class is chosen by thirdPaymentType. The UnionPay and
		// CrossMemberPay tests stand as separate ifs after the else-if chain, and an unmatched
		// type leaves type null and ends in the exception below.
		Type type = null;
		if (patternType == PaymentPatternType.ThirdParyDocking)
		{
			if (thirdPaymentType == (int)ThirdPaymentType.WXPay)
			{
				type = Type.GetType("DALLALIN.POS.EMenu.Business.Services.WxPayPaymentItem");
			}
			else if (thirdPaymentType == (int)ThirdPaymentType.AliPay)
			{
				type = Type.GetType("DALLALIN.POS.EMenu.Business.Services.AliPayPaymentItem");
			}
			else if (thirdPaymentType is (int)ThirdPaymentType.MTPay or (int)ThirdPaymentType.DYQPay)
			{
				type = Type.GetType("DALLALIN.POS.EMenu.Business.Services.GrouponPaymentItem");
			}
			else if (thirdPaymentType is (int)ThirdPaymentType.MTTakeoutPay)
			{
				type = Type.GetType("DALLALIN.POS.EMenu.Business.Services.MTTakeoutPaymentItem");
			}
			else if (thirdPaymentType is (int)ThirdPaymentType.DyTakeoutPay)
			{
				type = Type.GetType("DALLALIN.POS.EMenu.Business.Services.DyTakeoutPaymentItem");
			}
			else if (thirdPaymentType is (int)ThirdPaymentType.WeMallTakeoutPay)
			{
				type = Type.GetType("DALLALIN.POS.EMenu.Business.Services.WeMallTakeoutPaymentItem");
			}
			else if (thirdPaymentType is (int)ThirdPaymentType.ElmTakeoutPay)
			{
				type = Type.GetType("DALLALIN.POS.EMenu.Business.Services.ElmTakeoutPaymentItem");
			}
			else if (thirdPaymentType is (int)ThirdPaymentType.CustomPay)
			{
				type = Type.GetType("DALLALIN.POS.EMenu.Business.Services.ThirdCustomPaymentItem");
			}

			if (thirdPaymentType is (int)ThirdPaymentType.UnionPay)
			{
				type = Type.GetType("DALLALIN.POS.EMenu.Business.Services.UnionPayPaymentItem");
			}
			if (thirdPaymentType is (int)ThirdPaymentType.CrossMemberPay)
			{
				type = Type.GetType("DALLALIN.POS.EMenu.Business.Services.CrossMerCardPaymentItem");
			}
		}
		else if (patternType == PaymentPatternType.BankCard)
		{
			// A nonzero thirdPaymentType maps a bank card pattern to OnlineBankPaymentItem and 0
			// maps it to BankCardPaymentItem. The two classes' Validate methods enforce the same
			// split.
			if (thirdPaymentType != 0)
			{
				type = Type.GetType("DALLALIN.POS.EMenu.Business.Services.OnlineBankPaymentItem");
			}
			else
			{
				//默认返回一般的支付方式【目前是银行卡】
				type = Type.GetType($"DALLALIN.POS.EMenu.Business.Services.{patternType.ToString()}PaymentItem");
			}
		}
		else
		{
			// Other types map by enum name: Cash gives
			// DALLALIN.POS.EMenu.Business.Services.CashPaymentItem. Type.GetType with a name that
			// is not assembly-qualified searches only the calling assembly and the core library,
			// so the class must live there and match the enum name exactly.
			type = Type.GetType($"DALLALIN.POS.EMenu.Business.Services.{patternType.ToString()}PaymentItem");
		}

		if (type == null)
		{
			throw new MessageException("无法找到已付款的付款方式类型！");
		}

		// Activator.CreateInstance needs a public parameterless constructor, which each class in
		// this file has implicitly. The as cast gives null, not an exception, for a type that does
		// not implement IPaymentItem.
		return Activator.CreateInstance(type) as IPaymentItem;
	}

	/// <summary>
	/// 更新支付条目
	/// </summary>
	public virtual void Refresh()
	{ }

	/// <summary>
	/// 克隆
	/// </summary>
	/// <returns></returns>
	public virtual IPaymentItem Clone()
	{
		// Subclasses inherit this; none in this file overrides it.
		return ObjectCopyUtil.DeepCloneByEmit<BasePaymentItem>(this);
	}

	#endregion

	#region 抽象属性

	/// <summary>
	/// Defaults for items that are not ticket payments: no ticket and pattern 0. The voucher and
	/// groupon items override these.
	/// </summary>
	public virtual bool IsTicketPay => false;

	public virtual TickPaymentModel TicketData => null;

	public virtual int TicketPatternType => 0;

	public virtual int TicketUseTimes { get; set; }
	#endregion
}

#endregion

#region 现金支付

[Serializable]
public class CashPaymentItem : BasePaymentItem
{
	public override void Validate()
	{
		// Adds a pattern-type match to the base amount check, so an item built for another pattern
		// is rejected.
		base.Validate();

		if (PatternType != PaymentPatternType.Cash)
		{
			throw new MessageException("付款错误！");
		}
	}
}

#endregion

#region 会员卡支付

[Serializable]
public class MemberCardPaymentItem : BasePaymentItem
{
	/// <summary>
	/// 会员卡信息
	/// </summary>
	public MemberCardViewModel Card { get; set; }

	/// <summary>
	/// 会员卡Id
	/// </summary>
	public int MemberCardId { get; set; }

	/// <summary>
	/// 会员Id
	/// </summary>
	public int MemberId { get; set; }

	/// <summary>
	/// 会员编码
	/// </summary>
	public string MemberNumber { get; set; }

	/// <summary>
	/// 持卡人姓名
	/// </summary>
	public string MemberName { get; set; }

	/// <summary>
	/// 卡号
	/// </summary>
	public string MemberCardNumber { get; set; }

	public override void Validate()
	{
		base.Validate();

		// Same pattern-type guard as the other items, here for member cards.
		if (PatternType != PaymentPatternType.MemberCard)
		{
			throw new MessageException("付款错误！");
		}
	}

	public override ConsumptionPaymentInfo CreatePaymentInfo()
	{
		// Starts from the base record and adds the member ids. CalcSaleIncome overwrites this
		// item's SaleIncome as well, so the recomputed value stays on the item after the call.
		var item = base.CreatePaymentInfo();
		item.MemberCardId = MemberCardId;
		item.MemberId = MemberId;
		//覆盖计算销售收入
		item.PrincipalAmount = PrincipalAmount;
		CalcSaleIncome();
		item.SaleIncome = SaleIncome;
		return item;
	}

	public void CalcSaleIncome()
	{
		// Example: principal 80 and paid 100 give 80 for property 4, 0 for property 2, and 100 for
		// 1 or any other value.
		SaleIncome = CallSaleIncome(PatternInfo, PrincipalAmount, Amount);

	}

	/// <summary>
	/// 计算销售收入
	/// </summary>
	/// <param name="paymentInfo"></param>
	/// <param name="principalAmount"></param>
	/// <param name="paymentAmount"></param>
	/// <returns></returns>
	public static decimal CallSaleIncome(PaymentPatternInfo paymentInfo, decimal principalAmount, decimal paymentAmount)
	{
		//取本金
		if (paymentInfo.PaymentProperty == 4)
		{
			return principalAmount;
		}
		//取实收
		else if (paymentInfo.PaymentProperty == 1)
		{
			return paymentAmount;
		}
		//不进入销售收入
		else if (paymentInfo.PaymentProperty == 2)
		{
			return 0;
		}
		else
		{
			// Property 3 gets no special case here, unlike the base CreatePaymentInfo, and falls
			// back to the paid amount.
			return paymentAmount;
		}
	}

	public static decimal CallSaleIncome(int paymentTypeId, decimal principalAmount, decimal paymentAmount)
	{
		// Finds the pattern by id in the cached configuration. An unknown id returns the paid
		// amount; otherwise the rules match the overload above.
		var pattern = ConfigDataCache.PaymentTypes.Find(t => t.PaymentPatternId == paymentTypeId);
		if (pattern == null)
		{
			return paymentAmount;
		}
		//取本金
		if (pattern.PaymentProperty == 4)
		{
			return principalAmount;
		}
		//取实收
		else if (pattern.PaymentProperty == 1)
		{
			return paymentAmount;
		}
		//不进入销售收入
		else if (pattern.PaymentProperty == 2)
		{
			return 0;
		}
		else
		{
			return paymentAmount;
		}
	}
}

#endregion

#region 银行卡支付

[Serializable]
public class BankCardPaymentItem : BasePaymentItem
{
	public override void Validate()
	{
		base.Validate();

		// Accepts only a bank card pattern with ThirdPaymentType 0, the counterpart of
		// OnlineBankPaymentItem.
		if (PatternType != PaymentPatternType.BankCard || PatternInfo.ThirdPaymentType != 0)
		{
			throw new MessageException("付款错误！");
		}
	}
}

#endregion

#region 第三方定制订单类型

[Serializable]
public class ThirdCustomPaymentItem : BasePaymentItem
{
	public override void Validate()
	{
		base.Validate();

		// Requires the docking pattern with the custom third-party type, matching the Create
		// branch that yields this class.
		if (PatternType != PaymentPatternType.ThirdParyDocking || PatternInfo.ThirdPaymentType != (int)ThirdPaymentType.CustomPay)
		{
			throw new MessageException("付款错误！");
		}
	}
}
#endregion

#region 美团外卖

[Serializable]
public class MTTakeoutPaymentItem : BasePaymentItem
{
	public override void Validate()
	{
		base.Validate();

		// Requires the docking pattern with the MTTakeoutPay third-party type.
		if (PatternType != PaymentPatternType.ThirdParyDocking || PatternInfo.ThirdPaymentType != (int)ThirdPaymentType.MTTakeoutPay)
		{
			throw new MessageException("付款错误！");
		}
	}
}

#endregion

#region 抖音外卖

[Serializable]
public class DyTakeoutPaymentItem : BasePaymentItem
{
	public override void Validate()
	{
		base.Validate();

		// Requires the docking pattern with the DyTakeoutPay third-party type.
		if (PatternType != PaymentPatternType.ThirdParyDocking || PatternInfo.ThirdPaymentType != (int)ThirdPaymentType.DyTakeoutPay)
		{
			throw new MessageException("付款错误！");
		}
	}
}

#endregion

#region 饿了么外卖
[Serializable]
public class ElmTakeoutPaymentItem : BasePaymentItem
{
	public override void Validate()
	{
		base.Validate();

		// Requires the docking pattern with the ElmTakeoutPay third-party type.
		if (PatternType != PaymentPatternType.ThirdParyDocking || PatternInfo.ThirdPaymentType != (int)ThirdPaymentType.ElmTakeoutPay)
		{
			throw new MessageException("付款错误！");
		}
	}
}

#endregion

#region 微商城外卖

[Serializable]
public class WeMallTakeoutPaymentItem : BasePaymentItem
{
	public override void Validate()
	{
		base.Validate();

		// Requires the docking pattern with the WeMallTakeoutPay third-party type.
		if (PatternType != PaymentPatternType.ThirdParyDocking || PatternInfo.ThirdPaymentType != (int)ThirdPaymentType.WeMallTakeoutPay)
		{
			throw new MessageException("付款错误！");
		}
	}
}

#endregion

#region 网银在线支付

[Serializable]
public class OnlineBankPaymentItem : BasePaymentItem
{
	public override void Validate()
	{
		base.Validate();

		// Accepts only a bank card pattern whose ThirdPaymentType is nonzero.
		if (PatternType != PaymentPatternType.BankCard || PatternInfo.ThirdPaymentType == 0)
		{
			throw new MessageException("付款错误！");
		}
	}
}

#endregion

#region 挂账支付

[Serializable]
public class CreditPaymentItem : BasePaymentItem
{
	/// <summary>
	/// 挂账客户
	/// </summary>
	public CreditCustomerModel Customer { get; set; }

	/// <summary>
	/// 挂账债权人
	/// </summary>
	public MemberCreditorModel Creditor { get; set; }

	/// <summary>
	/// 付款人
	/// </summary>
	public string CreditUserName { get; set; }

	/// <summary>
	/// 挂账客户名称
	/// </summary>
	public string CreditCustomerName { get; set; }

	/// <summary>
	/// 挂账明细标识
	/// </summary>
	public int CreditDetailId { get; set; }
	public int MemberId { get; set; }
	public int CreditorId { get; set; }
	public int IsMember { get; set; }

	public override void Validate()
	{
		base.Validate();

		// Credit items add customer and creditor data but keep the base record unchanged, since
		// CreatePaymentInfo is not overridden.
		if (PatternType != PaymentPatternType.Credit)
		{
			throw new MessageException("付款错误！");
		}
	}
}

#endregion

#region 免单支付

[Serializable]
public class FreePaymentItem : BasePaymentItem
{
	public override void Validate()
	{
		base.Validate();

		// Same guard for free-of-charge items.
		if (PatternType != PaymentPatternType.Free)
		{
			throw new MessageException("付款错误！");
		}
	}
}

#endregion

#region 兑换券支付

[Serializable]
public class VoucherPaymentItem : BasePaymentItem
{
	public override bool IsTicketPay
	{
		get
		{
			// Counts as a ticket payment only for a system pattern (IsSystem 1), whether or not
			// Ticket is loaded.
			if (PatternInfo != null && PatternInfo.IsSystem == 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}

	public override TickPaymentModel TicketData => Ticket;

	public override int TicketPatternType => TicketPattern;

	public int TicketPattern { get; set; }

	/// <summary>
	/// 券
	/// </summary>
	public TickPaymentModel Ticket { get; set; }
	public ConsumptionPaymentTicketMappingInfo TickMapping
	{
		get
		{
			// Without a ticket, or with TicketId 0, this returns an empty mapping object, whereas
			// GrouponPaymentItem returns null in the same case.
			if (Ticket == null || TicketId == 0)
			{
				return new ConsumptionPaymentTicketMappingInfo();
			}

			// The mapping, payment and sort ids are left at 0; only the ticket's own fields are
			// copied.
			return new ConsumptionPaymentTicketMappingInfo()
			{
				MappingId = 0,
				PaymentId = 0,
				SoldAmt = Ticket.SoldAmt,
				SortIndex = 0,
				StatusCode = 1,
				TicketConsumeNo = Ticket.TicketConsumeNo,
				TicketId = Ticket.TicketId,
				TicketTypeId = Ticket.TicketTypeId,
				TicketTypeName = Ticket.TicketTypeName,
				VerifyDate = Ticket.VerifyDate,
				MemberId = Ticket.MemberId
			};
		}
	}

	public override void Validate()
	{
		// Checks only the pattern type and does not call base.Validate, so the face-versus-paid
		// amount check is not applied here.
		if (PatternType != PaymentPatternType.Voucher)
		{
			throw new MessageException("付款错误！");
		}
	}

	public override ConsumptionPaymentInfo CreatePaymentInfo()
	{
		// Sets most base fields again but stores FaceAmount in ActuallyPayMoney without
		// ToFixed(2). Property 3, or any value other than 4, 1 or 2, keeps the base income.
		var item = base.CreatePaymentInfo();
		item.ActuallyPayMoney = this.FaceAmount;
		item.Authorizer = this.AuthorUserId;
		item.ChangeMoney = 0;
		item.IsInvoice = this.PatternInfo.IsInvoice;
		item.MemberCardId = 0;
		item.MemberId = 0;
		item.PaymentMoney = this.Amount;
		item.PaymentTypeId = this.PatternInfo.PaymentPatternId;
		item.Remark = this.Remark;
		item.StatusCode = 1;
		// Property 4 reads Ticket.SoldAmt, so Ticket must be loaded.
		if (this.PatternInfo.PaymentProperty == 4)
		{
			item.SaleIncome = this.Ticket.SoldAmt;
		}
		else if (this.PatternInfo.PaymentProperty == 1)
		{
			item.SaleIncome = this.Amount;
		}
		else if (this.PatternInfo.PaymentProperty == 2)
		{
			item.SaleIncome = 0;
		}

		item.TicketId = this.TicketId;
		item.TicketPattern = this.TicketPattern;
		// The principal is always the ticket's sold amount, so this method needs a non-null Ticket
		// whatever the property.
		item.PrincipalAmount = Ticket.SoldAmt;
		return item;
	}

	/// <summary>
	/// 计算销售收入
	/// </summary>
	public void CalcSaleIncome()
	{
		// Same choice as in CreatePaymentInfo, stored on the item; other property values leave
		// SaleIncome unchanged.
		if (PatternInfo.PaymentProperty == 4)
		{
			SaleIncome = Ticket.SoldAmt;
		}
		else if (PatternInfo.PaymentProperty == 1)
		{
			SaleIncome = Amount;
		}
		else if (PatternInfo.PaymentProperty == 2)
		{
			SaleIncome = 0;
		}
	}

	/// <summary>
	/// For tickets used several times, property 4 multiplies the sold amount by the number of uses:
	/// 30.00 over 3 uses gives 90.00, and a null ticket gives 0. Property 1 returns payAmount, and
	/// anything else returns 0. The cached pattern is dereferenced directly, so the id must exist
	/// in the cache.
	/// </summary>
	public static decimal CalcTimesTicketSaleIncome(int paymentTypeId, TickPaymentModel ticket, int times, decimal payAmount)
	{
		var pattern = ConfigDataCache.PaymentTypes.Find(t => t.PaymentPatternId == paymentTypeId);
		if (pattern.PaymentProperty == 4)
		{
			return ticket == null ? 0 : ticket.SoldAmt * times;
		}
		else if (pattern.PaymentProperty == 1)
		{
			return payAmount;
		}
		else if (pattern.PaymentProperty == 2)
		{
			return 0;
		}
		return 0;
	}
}

#endregion

#region 寄存支付

[Serializable]
public class SubscriptionPaymentItem : BasePaymentItem
{
	public override void Validate()
	{
		base.Validate();

		// Same guard for subscription items.
		if (PatternType != PaymentPatternType.Subscription)
		{
			throw new MessageException("付款错误！");
		}
	}
}

#endregion

#region 支付宝

[Serializable]
public class AliPayPaymentItem : BasePaymentItem
{
	public string TransNo { get; set; }

	public override void Validate()
	{
		base.Validate();
		// Requires the docking pattern with the AliPay third-party type.
		if (PatternType != PaymentPatternType.ThirdParyDocking ||
			PatternInfo.ThirdPaymentType != (int)ThirdPaymentType.AliPay)
		{
			throw new MessageException("付款错误！");
		}
	}
}

#endregion

#region 微信

[Serializable]
public class WxPayPaymentItem : BasePaymentItem
{
	public string TransNo { get; set; }

	public override void Validate()
	{
		base.Validate();

		// Requires the docking pattern with the WXPay third-party type.
		if (PatternType != PaymentPatternType.ThirdParyDocking ||
			PatternInfo.ThirdPaymentType != (int)ThirdPaymentType.WXPay)
		{
			throw new MessageException("付款错误！");
		}
	}
}

#endregion

#region 银联商务

[Serializable]
public class UnionPayPaymentItem : BasePaymentItem
{
	public string TransNo { get; set; }

	public override void Validate()
	{
		base.Validate();

		// Requires the docking pattern with the UnionPay third-party type.
		if (PatternType != PaymentPatternType.ThirdParyDocking ||
			PatternInfo.ThirdPaymentType != (int)ThirdPaymentType.UnionPay)
		{
			throw new MessageException("付款错误！");
		}
	}
}

#endregion

#region 团购

[Serializable]
public class GrouponPaymentItem : BasePaymentItem
{
	public override bool IsTicketPay
	{
		get
		{
			// True once a ticket is loaded, unlike the voucher, which decides by pattern flag.
			if (TicketData == null)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
	}

	public override TickPaymentModel TicketData => Ticket;

	public override int TicketPatternType => TicketPattern;

	public string Serial { get; set; }

	public override void Validate()
	{
		base.Validate();

		// Either MTPay or DYQPay passes, the two types that Create maps to this class.
		if (PatternType != PaymentPatternType.ThirdParyDocking || PatternInfo.ThirdPaymentType is not (int)ThirdPaymentType.MTPay and not (int)ThirdPaymentType.DYQPay)
		{
			throw new MessageException("付款错误！");
		}
	}

	public int TicketPattern { get; set; }

	/// <summary>
	/// 券
	/// </summary>
	public TickPaymentModel Ticket { get; set; }
	public ConsumptionPaymentTicketMappingInfo TickMapping
	{
		get
		{
			if (Ticket == null || TicketId == 0)
			{
				// Returns null when there is no ticket, unlike the voucher's empty mapping.
				return null;
			}

			return new ConsumptionPaymentTicketMappingInfo()
			{
				MappingId = 0,
				PaymentId = 0,
				SoldAmt = Ticket.SoldAmt,
				SortIndex = 0,
				StatusCode = 1,
				TicketConsumeNo = Ticket.TicketConsumeNo,
				TicketId = Ticket.TicketId,
				TicketTypeId = Ticket.TicketTypeId,
				TicketTypeName = Ticket.TicketTypeName,
				VerifyDate = Ticket.VerifyDate,
				MemberId = Ticket.MemberId
			};
		}
	}

	/// <summary>
	/// Tries the local cache first when LoadROMDataFromCache is set, then the online API if no
	/// ticket was found. Any exception is logged and swallowed, so Ticket can remain null, which
	/// CreatePaymentInfo and CalcSaleIncome treat as a sold amount of 0.
	/// </summary>
	public async Task GetTickets()
	{
		try
		{
			if (LoadROMDataFromCache)
			{
				Ticket = ROMDataCache.GetTicket(TicketId);
			}
			if (Ticket == null)
			{
				// Fetched only while Ticket is still null, so a ticket already set or found in the
				// cache is kept; TicketId is passed as uint.
				Ticket = await new TicketOnlineApi().GetTickPaymentModel((uint)TicketId);
			}
		}
		catch (Exception ex)
		{
			LogUtil.Error("获取票券信息异常", ex);
		}
	}

	public override ConsumptionPaymentInfo CreatePaymentInfo()
	{
		var item = base.CreatePaymentInfo();
		// Keeps ToFixed(2) here, unlike the voucher. Property 3, or any value other than 4, 1 or
		// 2, keeps the base income.
		item.ActuallyPayMoney = this.FaceAmount.ToFixed(2);
		item.Authorizer = this.AuthorUserId;
		item.ChangeMoney = 0;
		item.IsInvoice = this.PatternInfo.IsInvoice;
		item.MemberCardId = 0;
		item.MemberId = 0;
		item.PaymentMoney = this.Amount;
		item.PaymentTypeId = this.PatternInfo.PaymentPatternId;
		item.Remark = this.Remark;
		item.StatusCode = 1;
		if (this.PatternInfo.PaymentProperty == 4)
		{
			item.SaleIncome = this.Ticket == null ? 0 : this.Ticket.SoldAmt;
		}
		else if (this.PatternInfo.PaymentProperty == 1)
		{
			item.SaleIncome = this.Amount;
		}
		else if (this.PatternInfo.PaymentProperty == 2)
		{
			item.SaleIncome = 0;
		}

		item.TicketId = this.TicketId;
		// The ticket pattern is recorded only when a ticket id is present.
		item.TicketPattern = this.TicketId > 0 ? this.TicketPattern : 0;
		// With a ticket id, the principal is the ticket's sold amount, 0 when the ticket did not
		// load (as the sales income above). Without one, the principal is the paid amount.
		item.PrincipalAmount = TicketId > 0 ? (this.Ticket == null ? 0 : this.Ticket.SoldAmt) : Amount;
		return item;
	}

	/// <summary>
	/// 计算销售收入
	/// </summary>
	public void CalcSaleIncome()
	{
		// A ticket that did not load gives 0 for property 4. Any other property than 4, 1 or 2
		// leaves SaleIncome unchanged.
		if (PatternInfo.PaymentProperty == 4)
		{
			SaleIncome = Ticket == null ? 0 : Ticket.SoldAmt;
		}
		else if (PatternInfo.PaymentProperty == 1)
		{
			SaleIncome = Amount;
		}
		else if (PatternInfo.PaymentProperty == 2)
		{
			SaleIncome = 0;
		}
	}
}

#endregion
