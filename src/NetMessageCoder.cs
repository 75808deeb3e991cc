/*
 * Wraps outgoing payloads in one shared PPJDT envelope stamped with status 100, the command and
 * the current sequence number. It also reads incoming JSON replies into its own public fields, and
 * adopts the reply's seqno as the next sequence number when status is 200 and flg is 1. Init must
 * run before SerializeToObject, or jdt is still null.
 */
using LitJson;
using System;

public class NetMessageCoder
{
    private static NetMessageCoder instance;

    private PPJDT jdt;
    public int status;
    public int cmd;
    public int flg;
    public string seqno;
    public object data;

    private NetMessageCoder()
    {

    }

    public static NetMessageCoder Instance
    {
        get
        {
            if (instance==null)
            {
                instance = new NetMessageCoder();
            }
            return instance;
        }
    }

    public void Init()
    {
        jdt = new PPJDT();
    }

    /// <summary>
    /// Every call reuses the same jdt object, so an envelope returned earlier now shows this call's
    /// values.
    /// </summary>
    public object SerializeToObject(int cmd,object obj)
    {
        jdt.status = 100;
        jdt.cmd = cmd;
        jdt.seqno = NetworkCheckManager.SeqNo;
        jdt.data = obj;
        return jdt;
    }


    /// <summary>
    /// On null or empty input the fields keep the previous reply's values; if reading a field
    /// throws, it logs and returns null.
    /// </summary>
    public NetMessageCoder ParseFromString(string jsonString)
    {
        if (!string.IsNullOrEmpty(jsonString))
        {
            JsonData jsonData = JsonMapper.ToObject(jsonString);
            try
            {
                status = (int)jsonData["status"];
                cmd = (int)jsonData["cmd"];
                flg = (int)jsonData["flg"];
                seqno = (string)jsonData["seqno"];
                data = jsonData["data"];
                if (status == 200 && flg == 1)
                {
                    NetworkCheckManager.SeqNo = seqno;
                }
            }
            catch (Exception e)
            {
                SDebug.Log(e);
                return null;
            }
        }
        return this;
    }
}
