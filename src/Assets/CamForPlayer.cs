using UnityEngine;

public class CamForPlayer : MonoBehaviour
{
    public Transform target;//область камеры
    public Vector3 offset;//растояние от камеры

    [Range(1, 10)]
    public float smoothFactor;//Регулируем сглаженность камеры


    void FixedUpdate()
    {
        Follow();//Функция слежения камерой
    }

    void Follow()
    {
        Vector3 targetPosition = target.position + offset;// Задаем целевую позицию для нашей камеры
        // With smoothFactor 5 and the default 0.02 s fixed step, the camera moves 10% of the
        // remaining gap each physics tick.
        Vector3 smoothPosition  = Vector3.Lerp(transform.position, targetPosition, smoothFactor * Time.fixedDeltaTime) ;//С помощью готовой функции Lerp расчитываем векторно плавный переход
        transform.position = smoothPosition;//Изменяем положение камеры 
    }


}
