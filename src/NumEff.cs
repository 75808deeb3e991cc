/*
 * Shows an integer as a row of digit quads. Each digit picks its glyph by shifting its material's
 * texture offset in steps of 0.1 along a 10-glyph strip. Init splits the value into m_Digit
 * decimal places and finds child renderers named Num_0, Num_1 and so on, plus an optional Prefix.
 * SetValue drops leading zeros, hides unused quads, and centers the remaining digits (and the
 * prefix, if present) on the first digit's original position. Enable resets the layout before
 * reuse.
 */
using UnityEngine;

public class NumEff : BaseEff
{
    public int m_Digit; // 0~9 两位数 0~99
    public float m_PrefixOffsetX;

    protected GameObject m_Prefix;
    protected GameObject[] m_Nums;
    protected Material[] m_NumMaterials;
    protected int[] m_NormalizedVals;

    protected double m_DivideRef;
    protected double m_MultipleRef;

    // SetValue로 위치 계산할 기준 위치
    protected Vector3 m_BaseStartPos;
    protected float m_UnitWidth;
	
	protected int m_Value;

    public override void Init(int uid)
    {
        base.Init(uid);

        // The arrays below are sized by m_Digit. The width measurement at the end of Init also
        // reads Num_1, so at least two digit children must exist.
        m_Nums = new GameObject[m_Digit];
        m_NumMaterials = new Material[m_Digit];
        m_NormalizedVals = new int[m_Digit];
        m_DivideRef = 1;
        m_MultipleRef = 1;

        // After the loop, m_DivideRef is 10^-(m_Digit-1) and m_MultipleRef is 10^(m_Digit-1). For
        // example, with 3 digits they are 0.01 and 100.
        for (int i = 0; i < m_Digit-1; i++)
        {
            m_DivideRef /= 10;
            m_MultipleRef *= 10;
        }

        // Find Material & GameObject To Num
        MeshRenderer[] ms = gameObject.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < ms.Length; i++)
        {
            if (ms[i].name == "Prefix")
            {
                m_Prefix = ms[i].gameObject;
            }

            for (int k = 0; k < m_Digit; k++)
            {
                string finder = "Num_" + k.ToString();
                if (ms[i].name == finder)
                {
                    m_NumMaterials[k] = ms[i].material;
                    m_Nums[k] = ms[i].gameObject;
                    break;
                }
            }
        }

        m_BaseStartPos = m_Nums[0].transform.localPosition;
        // Measured as Num_0.x minus Num_1.x, so it is positive when Num_1 lies at a smaller x than
        // Num_0.
        m_UnitWidth = m_BaseStartPos.x - m_Nums[1].transform.localPosition.x;
    }

    public override void Enable(Vector3 pos)
    {
        base.Enable(pos);
        Vector3 setPos = m_BaseStartPos;
        // Puts every quad back at evenly spaced slots and reactivates it, undoing the hiding and
        // re-centering done by an earlier SetValue.
        for (int i = 0; i < m_NormalizedVals.Length; i++)
        {
            m_NormalizedVals[i] = 0;
            m_Nums[i].SetActive(true);
            m_Nums[i].transform.localPosition = setPos;
            setPos.x += m_UnitWidth;
        }
        m_Value = 0;
    }

    public void SetValue(int val)
    {
        m_Value = val;
        double curValue = (float)m_Value;
        double curDivider = m_DivideRef;
        double curMultiple = m_MultipleRef;

        // 값 설정
        for (int i = 0; i < m_NormalizedVals.Length; i++)
        {
            // The last place always uses a multiplier of 1, so it takes whatever remains after the
            // higher places are subtracted.
            if (i == (m_NormalizedVals.Length - 1))
            {
                curDivider = 1;
            }
            // Worked example with 3 digits and val 42: 42*0.01 gives 0, then 42*0.1 gives 4 and
            // leaves 2, then the last place gives 2, so the places are [0,4,2].
            m_NormalizedVals[i] = (int)((double)curValue * curDivider);
            curValue -= (m_NormalizedVals[i] * curMultiple);
            curDivider *= 10;
            curMultiple /= 10;
        }

        // UV로 표현해가기.
        Vector2 offUV = Vector2.zero;
        int validCnt = 0;
        bool isStartValid = false;
        for (int i = 0; i < m_NormalizedVals.Length; i++)
        {
            // Leading zero places are skipped, so the first significant digit goes to material 0.
            // For 42 that is 0.4 on Num_0 and 0.2 on Num_1, with Num_2 hidden below.
            if (isStartValid == false)
            {
                if (m_NormalizedVals[i] > 0)
                {
                    isStartValid = true;
                    offUV.x = m_NormalizedVals[i] * 0.1f;
                    m_NumMaterials[validCnt].SetTextureOffset("_MainTex", offUV);
                    validCnt++;
                }
            }
            else
            {
                offUV.x = m_NormalizedVals[i] * 0.1f;
                m_NumMaterials[validCnt].SetTextureOffset("_MainTex", offUV);
                validCnt++;
            }
        }

        // 비유효 숫자 게임오브젝트 OFF
        for (int i = validCnt; i < m_Digit; i++)
        {
            m_Nums[i].SetActive(false);
        }

        // 시작 위치보정해 출력할 대상 배정하기.
        int numCnt = validCnt;
        Vector3 setPos = m_BaseStartPos;
        if (m_Prefix)
        {
            // Starting half a unit per extra digit to one side and stepping by m_UnitWidth centers
            // the digits on m_BaseStartPos. Example: 2 digits with width 1 sit at +0.5 and -0.5.
            // With a prefix, the whole group shifts by half a unit plus half the prefix gap so
            // that the prefix is counted in the centering.
            setPos.x += (numCnt-1) * (m_UnitWidth / 2f);
            setPos.x -= ((m_UnitWidth /2f) + (m_PrefixOffsetX /2f));
        }
        else
        {
            setPos.x += (numCnt-1) * (m_UnitWidth / 2f);
        }

        for (int i = 0; i < numCnt; i++)
        {
            m_Nums[i].transform.localPosition = setPos;
            setPos.x -= m_UnitWidth;
        }

        // 프리픽스가 있다면 맨 왼쪽에 배치.
        if (m_Prefix)
        {
            setPos = m_Nums[0].transform.localPosition;
            // The prefix sits one unit plus m_PrefixOffsetX beyond the first digit, on the side
            // opposite the direction the digits step.
            setPos.x += (m_UnitWidth + m_PrefixOffsetX);
            m_Prefix.transform.localPosition = setPos;
        }
    }
}
