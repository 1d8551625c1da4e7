/*
 * Turns device tilt into a two-axis steering value measured against a calibrated neutral pose.
 * getAccelerator2 projects Input.acceleration onto two axes built from neutralVector3. The two
 * offset methods clamp each axis and cut a dead zone around zero, and getFighterAcceleration packs
 * the results. OnUpdate stores that value in currentAcceleration. All state is static, so a
 * setNeutralVector call changes every later reading, including which way both axes point.
 */
using UnityEngine;

public class FlightAcceleration {

    public static float offsetAcceleratorZeroRange = 0.1f;     //纵向上的区域半径
    public static float offsetAcceleratorHorizonZeroRange = 0.15f;   //左右方向上的区域半径

    public static Vector3 currentAcceleration = Vector3.zero;
    public static Vector3 internalLastAcceleration = Vector3.zero;

    /// <summary>
    /// Default rest pose; with it getAccelerator2's side axis is (1,0,0) and its forward axis about
    /// (0,0.52,0.86).
    /// </summary>
    public static Vector3 neutralVector3  = new Vector3(0,-0.83f,0.5f);
    /// <summary>
    /// setNeutralVector makes this true when the neutral pose has negative z; when it is false,
    /// getAccelerator2 negates both output axes.
    /// </summary>
    public static bool isRightDirection = true;

    static float staticAccToleranceXAxis01 = 0.06f;
    static float staticAccToleranceYAxis01 = 0.06f;

    static float staticAccToleranceXAxis02 = 0.06f;
    static float staticAccToleranceYAxis02 = 0.06f;


    /// <summary>
    /// A result is scaled to length 1 only if it is longer; with the current clamps the axes reach
    /// at most 0.4 and 0.375, a squared length of about 0.30.
    /// </summary>
    public static void OnUpdate()
    {
        currentAcceleration = getFighterAcceleration();

        if (Vector3.SqrMagnitude(currentAcceleration) > 1.0f)
        {
            currentAcceleration = currentAcceleration.normalized;
        }

        internalLastAcceleration = currentAcceleration;

    }

    /***************************************************************
     * 飞行加速度获取
     ***************************************************************/
    public static Vector3 getFighterAcceleration(){

        // The axes cross over here: the returned x comes from the y of getAccelerator2's result,
        // and the returned y from its x.
        Vector3 accelerator = getAccelerator2();
        float offsetAcceleration = getOffsetAccelerator2(accelerator);
        float offsetAcceHorizon = getOffsetAcceleratorHorizon(accelerator);

        return new Vector3(offsetAcceleration,offsetAcceHorizon,0.00f);

    }

    /***************************************************************
     * 中立点
     ***************************************************************/
    public static void setNeutralVector(Vector3 newNeutralVector3){

        // Calibrates to a given pose; z below zero sets isRightDirection true.
        neutralVector3 = newNeutralVector3;

        if (newNeutralVector3.z < 0 )
        {
            isRightDirection = true;
        }
        else
        {
            isRightDirection = false;
        }
    }

    public static void setNeutralVector(){

        // Calibrates to the device's reading at call time, so that pose becomes the center.
        neutralVector3 = Input.acceleration;

        if (neutralVector3.z < 0 )
        {
            isRightDirection = true;
        }
        else
        {
            isRightDirection = false;
        }
    }



    /***************************************************************
     * 获取真实平面加速度值
     ***************************************************************/
    
    public static Vector3 getAccelerator2(){

        
        Vector3 accelerator = Input.acceleration;

        Debug.Log(accelerator);

        Vector3 accOut = Vector3.zero;

        Vector3 tempVector3 = new Vector3(1,0,0);

        // Builds two unit axes perpendicular to the neutral pose: newAve is neutral crossed with
        // (1,0,0), and tempVector3 is newAve crossed with neutral. A neutral parallel to (1,0,0)
        // gives zero axes and a zero reading.
        Vector3 oldAve = neutralVector3;

        //替代向量1
        Vector3 newAve = Vector3.Cross(oldAve,tempVector3).normalized;

        //替代向量2
        tempVector3 = Vector3.Cross(newAve,oldAve).normalized;

        // After the negations and swap below, x ends as the projection on newAve and y as the
        // projection on tempVector3.
        accOut.x = -Vector3.Dot(accelerator,tempVector3);
        
        accOut.y = -Vector3.Dot(accelerator,newAve); 

        float temp = accOut.x;
        accOut.x = -accOut.y;
        accOut.y = temp;

        accOut.y = -accOut.y;

        if(!isRightDirection){
            accOut.y = -accOut.y;
            accOut.x = -accOut.x;
        }

        return accOut;
    }


    /**************************************************************
     * 纵向加速度数值获取   getOffsetAccelerator
     ************************************************************/
    public static float getOffsetAccelerator2(Vector3 accelerator){

        float sum = accelerator.y;

        // Clamps to ±0.5, zeroes anything inside 0.1 and shifts the rest toward zero, giving
        // -0.4..0.4. For example, 0.3 gives 0.2, 0.05 gives 0, and 0.7 clamps to 0.5 and gives
        // 0.4.
        sum = Mathf.Clamp(sum,-0.5f,0.5f);
        
        if(sum < 0.0f){
            
            if(Mathf.Abs(sum) < offsetAcceleratorZeroRange){
                sum = 0.0f;
            }else{
                sum += offsetAcceleratorZeroRange;
            }

        }else if(sum < offsetAcceleratorZeroRange){
            
            sum = 0.0f;

        }else{
            sum -= offsetAcceleratorZeroRange;
        }

        return sum;
    }


    /**************************************************************
     * 横向加速度数值获取
     ************************************************************/
    public static float getOffsetAcceleratorHorizon(Vector3 accelerator){

        float sum = accelerator.x;

        // Same shape with a ±0.4 clamp and a 0.15 dead zone, then scaled by 1.5, so the output
        // spans ±0.375. For example, 0.3 becomes 0.15, then 0.225.
        sum = Mathf.Clamp(sum,-0.4f,0.4f);

        if(sum < 0.0f){
            
            if(Mathf.Abs(sum) < offsetAcceleratorHorizonZeroRange){
                sum = 0.0f;
            }else{
                sum += offsetAcceleratorHorizonZeroRange;
            }

        }else if(sum < offsetAcceleratorHorizonZeroRange){
            
            sum = 0.0f;

        }else{
            sum -= offsetAcceleratorHorizonZeroRange;
        }

        sum *= 1.5f;

        return sum;
        
    }

    /// <summary>
    /// Holds an axis at its last value when it moved by more than zero and at most 0.06. For
    /// example, last 0.20 and current 0.24 returns 0.20, while current 0.30 passes through.
    /// </summary>
    static Vector3 CorrectRawAcceleration(Vector3 lastAcc,Vector3 currentAcc){

        float accDeltaX = Mathf.Abs(currentAcc.x - lastAcc.x);
        float accDeltaY = Mathf.Abs(currentAcc.y - lastAcc.y);
        
        float tolerance01 = accDeltaX > 0.0f && accDeltaX <= staticAccToleranceXAxis01 ? accDeltaX : staticAccToleranceXAxis01;

        float tolerance02 = accDeltaY > 0.0f && accDeltaY <= staticAccToleranceYAxis01 ? accDeltaY : staticAccToleranceYAxis01;
        
        if(tolerance01 == accDeltaX){
            currentAcc.x = lastAcc.x;
        }

        if(tolerance02 == accDeltaY){
            currentAcc.y = lastAcc.y;
        }
        
        return currentAcc;
        
    }
}
