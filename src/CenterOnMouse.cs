using UnityEngine;

public class CenterOnMouse : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        MousePos();
    }
    void MousePos()
    {
  
    // Screen pixel coordinates go straight into world position, with no camera conversion applied.
    transform.position = Input.mousePosition;
    
}
}
