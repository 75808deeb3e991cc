/*
 * Holds process-wide network settings in static members: server addresses and ports, a CDN and
 * patch address, and regional web page URLs for news, help, terms, privacy and legal notices. The
 * Set methods overwrite the private URL fields. Each Get method reads the saved sub-language
 * preference on every call and returns either the base or the CN variant of its URL. Because all
 * of this state is static and shared, a setter changes what every later getter returns for the
 * whole process, so the order of setter and getter calls decides which URL a caller sees.
 */
using System;
using RelayPacket;

/// <summary>
/// Being a static class, it cannot be instantiated. Its field initializers run before the type is
/// first used, so the URL defaults are in place before any getter runs.
/// </summary>
public static class NetworkHelper
{
    /// <summary>
    /// Each port is 0 until some caller assigns it, and this class never writes to them.
    /// </summary>
    public static int tcpport_;     // 메인 TCP 포트
    public static int tcpchatport_; // 채팅 TCP 포트
    public static int tcppvpport_;  // PvP TCP 포트
    public static int tcpporttown_;  // 타운 TCP 포트

    /// <summary>
    /// Starts empty, like name and the server IP strings below, so an empty value means nothing has
    /// been assigned yet.
    /// </summary>
    public static string patchUrl = String.Empty;

    /* 공지사항 */
    private static string game_news_Url = "http://portal.example/game_news/";
    private static string game_news_th_Url = "http://launcher.example/th/launcher/";
    private static string game_news_cn_Url = "http://launcher.example/my/launcher/";
    private static string game_news_id_Url = "http://launcher.example/id/launcher/";
    private static string game_news_vn_Url = "http://launcher.example/vn/launcher/";

    /* 헬프 */
    private static string game_help_Url = "http://portal.example/game_help/";
    /// <summary>
    /// Every regional help default has the same value as the base one, so regions only differ once
    /// a setter replaces one of them.
    /// </summary>
    private static string game_help_th_Url = "http://portal.example/game_help/";
    private static string game_help_cn_Url = "http://portal.example/game_help/";
    private static string game_help_id_Url = "http://portal.example/game_help/";
    private static string game_help_vn_Url = "http://portal.example/game_help/";

    /* 이용 규약 변경시 */
    private static string game_agreement_Url = "http://portal.example/game_agreement/";
    private static string game_agreement_th_Url = "http://portal.example/game_agreement/";
    private static string game_agreement_cn_Url = "http://portal.example/game_agreement/";
    private static string game_agreement_id_Url = "http://portal.example/game_agreement/";
    private static string game_agreement_vn_Url = "http://portal.example/game_agreement/";

    /* 이용 규약 최초 */
    private static string game_agreement_first_Url = "http://portal.example/game_agreement_first/";
    private static string game_agreement_first_th_Url = "http://portal.example/game_agreement_first/";
    private static string game_agreement_first_cn_Url = "http://portal.example/game_agreement_first/";
    private static string game_agreement_first_id_Url = "http://portal.example/game_agreement_first/";
    private static string game_agreement_first_vn_Url = "http://portal.example/game_agreement_first/";

    /* 개인정보 보호정책 변경시 */
    private static string game_privacy_Url = "http://portal.example/game_privacy/";
    private static string game_privacy_th_Url = "http://portal.example/game_privacy/";
    private static string game_privacy_cn_Url = "http://portal.example/game_privacy/";
    private static string game_privacy_id_Url = "http://portal.example/game_privacy/";
    private static string game_privacy_vn_Url = "http://portal.example/game_privacy/";

    /* 개인정보 보호정책 최초 */
    private static string game_privacy_first_Url = "http://portal.example/game_privacy_first/";
    private static string game_privacy_first_th_Url = "http://portal.example/game_privacy_first/";
    private static string game_privacy_first_cn_Url = "http://portal.example/game_privacy_first/";
    private static string game_privacy_first_id_Url = "http://portal.example/game_privacy_first/";
    private static string game_privacy_first_vn_Url = "http://portal.example/game_privacy_first/";

    /* 특정상거래법에 대한 표기 : 설치시 */
    public static string game_shikin_Url = "http://portal.example/game_shikin/";

    /* 특정상거래법에 대한 표기 : 이용규약 */
    public static string game_shikin_first_Url = "http://portal.example/game_shikin_first/";

    /* 법령등에 근거한 표기 : 설치시 */
    public static string game_legal_Url = "http://portal.example/game_legal/";

    /* 법령등에 근거한 표기 : 이용규약 */
    public static string game_legal_first_Url = "http://portal.example/game_legal_first/";

    /* 문의에 대한 URL */
    public static string game_Inquiry_Url = "https://portal.example/inquiries/?utm_source=inapp&utm_medium=link&utm_campaign=common";

    public static string name = String.Empty;
    /// <summary>
    /// Public and writable, unlike the private page URLs, so any code can replace it directly
    /// without going through a setter.
    /// </summary>
    public static string cdnUrlStr = "http://cdn.example/";

    // 접속할 서버 IP 정보
    public static string httpip_ = String.Empty;
    /// <summary>
    /// The TCP address strings all start empty, and this class neither assigns nor checks them.
    /// </summary>
    public static string tcpip_ = String.Empty;
    public static string tcpipchat_ = String.Empty;
    public static string tcpippvp_ = String.Empty;
    public static string tcpiptown_ = String.Empty;

    /// <summary>
    /// An auto-property with no initializer, so it reads false until set.
    /// </summary>
    public static bool bNetworkOnOff
    {
        get;
        set;
    }

    /* 공지사항 URL 요청 */
    public static void SetGameNewsURL(string url) { game_news_Url = url; }
    /// <summary>
    /// Like every setter here, it stores the argument as given with no null or format check. A null
    /// stored in a base or CN field comes back from the matching getter as null, not as
    /// String.Empty.
    /// </summary>
    public static void SetGameNewsTHURL(string url) { game_news_th_Url = url; }
    public static void SetGameNewsCNURL(string url) { game_news_cn_Url = url; }
    public static void SetGameNewsIDURL(string url) { game_news_id_Url = url; }
    public static void SetGameNewsVNURL(string url) { game_news_vn_Url = url; }

    /* help URL 요청 */
    public static void SetGameHelpURL(string url) { game_help_Url = url; }
    public static void SetGameHelpTHURL(string url) { game_help_th_Url = url; }
    public static void SetGameHelpCNURL(string url) { game_help_cn_Url = url; }
    public static void SetGameHelpIDURL(string url) { game_help_id_Url = url; }
    public static void SetGameHelpVNURL(string url) { game_help_vn_Url = url; }

    /* 이용 규약 변경시 URL 요청 */
    public static void SetGameAgreementURL(string url) { game_agreement_Url = url; }
    public static void SetGameAgreementTHURL(string url) { game_agreement_th_Url = url; }
    public static void SetGameAgreementCNURL(string url) { game_agreement_cn_Url = url; }
    public static void SetGameAgreementIDURL(string url) { game_agreement_id_Url = url; }
    public static void SetGameAgreementVNURL(string url) { game_agreement_vn_Url = url; }

    /* 이용 규약 최초 URL 요청 */
    public static void SetGameAgreementFirstURL(string url) { game_agreement_first_Url = url; }
    public static void SetGameAgreementFirstTHURL(string url) { game_agreement_first_th_Url = url; }
    public static void SetGameAgreementFirstCNURL(string url) { game_agreement_first_cn_Url = url; }
    public static void SetGameAgreementFirstIDURL(string url) { game_agreement_first_id_Url = url; }
    public static void SetGameAgreementFirstVNURL(string url) { game_agreement_first_vn_Url = url; }

    /* 개인정보 보호정책 변경시 URL 요청 */
    public static void SetGamePrivacyURL(string url) { game_privacy_Url = url; }
    public static void SetGamePrivacyTHURL(string url) { game_privacy_th_Url = url; }
    public static void SetGamePrivacyCNURL(string url) { game_privacy_cn_Url = url; }
    public static void SetGamePrivacyIDURL(string url) { game_privacy_id_Url = url; }
    public static void SetGamePrivacyVNURL(string url) { game_privacy_vn_Url = url; }

    /* 개인정보 보호정책 최초 URL 요청 */
    public static void SetGamePrivacyFirstURL(string url) { game_privacy_first_Url = url; }
    public static void SetGamePrivacyFirstTHURL(string url) { game_privacy_first_th_Url = url; }
    public static void SetGamePrivacyFirstCNURL(string url) { game_privacy_first_cn_Url = url; }         
    public static void SetGamePrivacyFirstIDURL(string url) { game_privacy_first_id_Url = url; }
    public static void SetGamePrivacyFirstVNURL(string url) { game_privacy_first_vn_Url = url; }

    public static void Init()
    {
    }

    /* 공지사항 URL 얻어오기 */
    public static string GetGameNewsUrl()
    {
        // Reads the saved sub-language as an int through SPlayerPrefs and casts it to the enum.
        // When nothing is saved the default is GL, so a fresh install gets game_news_Url. The cast
        // accepts any stored int, even one with no named enum member.
        EnumDefine.SubLanguage eSubLanguageType = (EnumDefine.SubLanguage)SPlayerPrefs.GetInt(GeneralDefine.m_SubLanguagePrefName, (int)EnumDefine.SubLanguage.GL);
        if (eSubLanguageType == EnumDefine.SubLanguage.GL)
        {
            return game_news_Url;
        }
        else if (eSubLanguageType == EnumDefine.SubLanguage.GL_CN)
        {
            // For example, a stored GL_CN value returns game_news_cn_Url, or whatever
            // SetGameNewsCNURL last put there.
            return game_news_cn_Url;
        }

        // Any sub-language other than GL and GL_CN, including an out-of-range value, gets an empty
        // string rather than null, so callers must check for empty before opening the URL.
        return String.Empty;
    }

    /* help URL 얻어오기 */
    public static string GetGameHelpUrl()
    {
        // Uses the same lookup as GetGameNewsUrl and reads the preference again on each call, so a
        // language change takes effect on the next call without any reset.
        EnumDefine.SubLanguage eSubLanguageType = (EnumDefine.SubLanguage)SPlayerPrefs.GetInt(GeneralDefine.m_SubLanguagePrefName, (int)EnumDefine.SubLanguage.GL);
        if (eSubLanguageType == EnumDefine.SubLanguage.GL)
        {
            return game_help_Url;
        }
        else if (eSubLanguageType == EnumDefine.SubLanguage.GL_CN)
        {
            return game_help_cn_Url;
        }

        return String.Empty;
    }

    /* 이용 규약 변경시 URL 얻어오기 */
    public static string GetGameAgreementUrl()
    {
        // Uses the same GL and GL_CN selection, returning the changed-terms pair. Both defaults
        // are the same address until a setter changes one of them.
        EnumDefine.SubLanguage eSubLanguageType = (EnumDefine.SubLanguage)SPlayerPrefs.GetInt(GeneralDefine.m_SubLanguagePrefName, (int)EnumDefine.SubLanguage.GL);
        if (eSubLanguageType == EnumDefine.SubLanguage.GL)
        {
            return game_agreement_Url;
        }
        else if (eSubLanguageType == EnumDefine.SubLanguage.GL_CN)
        {
            return game_agreement_cn_Url;
        }

        return String.Empty;
    }

    /* 이용 규약 최초 URL 얻어오기 */
    public static string GetGameAgreementFirstUrl()
    {
        // Reads the first-time terms fields, which are separate from the changed-terms fields, so
        // setting one pair does not affect the other.
        EnumDefine.SubLanguage eSubLanguageType = (EnumDefine.SubLanguage)SPlayerPrefs.GetInt(GeneralDefine.m_SubLanguagePrefName, (int)EnumDefine.SubLanguage.GL);
        if (eSubLanguageType == EnumDefine.SubLanguage.GL)
        {
            return game_agreement_first_Url;
        }
        else if (eSubLanguageType == EnumDefine.SubLanguage.GL_CN)
        {
            return game_agreement_first_cn_Url;
        }

        return String.Empty;
    }

    /* 개인정보 보호정책 변경시 URL 얻어오기 */
    public static string GetGamePrivacyUrl()
    {
        // Uses the same selection over the changed-privacy pair, whose two defaults are identical.
        EnumDefine.SubLanguage eSubLanguageType = (EnumDefine.SubLanguage)SPlayerPrefs.GetInt(GeneralDefine.m_SubLanguagePrefName, (int)EnumDefine.SubLanguage.GL);
        if (eSubLanguageType == EnumDefine.SubLanguage.GL)
        {
            return game_privacy_Url;
        }
        else if (eSubLanguageType == EnumDefine.SubLanguage.GL_CN)
        {
            return game_privacy_cn_Url;
        }

        return String.Empty;
    }

    /* 개인정보 보호정책 최초 URL 얻어오기 */
    public static string GetGamePrivacyFirstUrl()
    {
        // Uses the same selection over the first-time privacy pair. Any sub-language other than GL
        // and GL_CN ends in String.Empty here too.
        EnumDefine.SubLanguage eSubLanguageType = (EnumDefine.SubLanguage)SPlayerPrefs.GetInt(GeneralDefine.m_SubLanguagePrefName, (int)EnumDefine.SubLanguage.GL);
        if (eSubLanguageType == EnumDefine.SubLanguage.GL)
        {
            return game_privacy_first_Url;
        }
        else if (eSubLanguageType == EnumDefine.SubLanguage.GL_CN)
        {
            return game_privacy_first_cn_Url;
        }

        return String.Empty;
    }
}
